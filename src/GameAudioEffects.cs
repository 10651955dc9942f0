/*
 * Names of the sound clips in Resources.
 */
public class GameAudioEffects
{
    public static string audio_effect_ui_button_1 = "audio_effect_ui_button_1";
    public static string audio_effect_ui_button_2 = "audio_effect_ui_button_2";
    public static string audio_loop_logo_music = "audio_loop_logo_music";
    public static string audio_loop_main = "audio_loop_main";
}
