/*
 * Text formatting: race times and trimmed or wrapped strings.
 */
using System;
using System.Text;

public class FormatUtil
{
    /// "01:23.456"
    public static string GetFormattedTimeMinutesSecondsMs(double seconds)
    {
        // Rounding to whole milliseconds first keeps the parts consistent: 83.4567 s becomes 83457
        // ms, printed 01:23.457. Minutes are not capped, so 3600 s prints 60:00.000.
        long ms = (long)Math.Round(seconds * 1000);
        return string.Format("{0:00}:{1:00}.{2:000}", ms / 60000, (ms / 1000) % 60, ms % 1000);
    }

    /// "00:01:23.456"
    public static string GetFormattedTimeHoursMinutesSecondsMs(double seconds)
    {
        // Same rounding; hours are not wrapped, e.g. 3725.5 s gives 3725500 ms, printed
        // 01:02:05.500.
        long ms = (long)Math.Round(seconds * 1000);
        return string.Format("{0:00}:{1:00}:{2:00}.{3:000}", ms / 3600000, (ms / 60000) % 60, (ms / 1000) % 60, ms % 1000);
    }

    /// <summary>
    /// Cuts to the first length characters with no ellipsis; null or shorter text comes back
    /// unchanged.
    /// </summary>
    public static string GetStringTrimmedExact(string text, int length)
    {
        if (text != null && text.Length > length)
        {
            return text.Substring(0, length);
        }
        return text;
    }

    /// Wraps the text at word boundaries into lines of at most length characters (a longer word keeps its own line).
    public static string GetStringTrimmedWithBreaks(string text, int length)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }

        StringBuilder result = new StringBuilder();
        int lineLength = 0;
        foreach (string word in text.Split(' '))
        {
            if (lineLength > 0 && lineLength + 1 + word.Length > length)
            {
                result.Append('\n');
                lineLength = 0;
            }
            else if (lineLength > 0)
            {
                result.Append(' ');
                lineLength++;
            }
            result.Append(word);
            lineLength += word.Length;
        }
        return result.ToString();
    }
}
