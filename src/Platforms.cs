/*
 * Device services: the full-screen movie player, the web page and the e-mail composer.
 */
using System;
using UnityEngine;

public class Platforms
{
    private static Platforms instance;

    /// <summary>
    /// The one shared object is created on the first read and kept for the rest of the run, so
    /// every caller talks to the same Platforms.
    /// </summary>
    public static Platforms Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Platforms();
            }
            return instance;
        }
    }

    public void PlayMovie(string url, bool showControls, bool supportLandscape, bool supportPortrait)
    {
        // Full gives the movie player its complete set of on-screen controls and Hidden gives
        // none; either way the movie plays over a black background.
        FullScreenMovieControlMode mode = showControls ? FullScreenMovieControlMode.Full : FullScreenMovieControlMode.Hidden;
        Handheld.PlayFullScreenMovie(url, Color.black, mode);
    }

    public void ShowWebView(string title, string url)
    {
        Application.OpenURL(url);
    }

    public void ShowEmailView(string to, string subject, string body, bool html)
    {
        // Subject and body are percent-encoded so that spaces, ampersands and question marks stay
        // inside their query values; a subject of "Hi there" is sent as Hi%20there.
        Application.OpenURL("mailto:" + to + "?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body));
    }
}
