/*
 * Static helpers that build the intro movie path inside the app content folder and pass it to the
 * platform player. Controls and landscape are on by default, and portrait is off.
 */
using System.IO;

public class GameVideo
{	
	// ---------- play the Kimi intro video:
	public static void PlayKimiIntroVideo()
	{		
		string kimiVideoURL = Path.Combine( PathUtil.AppContentDataUri.ToString(), "intro.m4v" );
		// Removes the file URI prefix so that File.Exists and the player get a plain filesystem
		// path.
		kimiVideoURL = kimiVideoURL.Replace("file://localhost", "");
		
		LogUtil.Log( "Movie url: " + kimiVideoURL );
		LogUtil.Log( "Movie url exists: " + File.Exists( kimiVideoURL ) ); 
		
		PlayVideo( kimiVideoURL );
	}

	// ---------- play video:
	public static void	PlayVideo( string url )
	{
		LogUtil.Log( "Movie url: " + url );
		
		PlayVideo( url, true, true, false );
	}

	// ----- play video with options:
	public static void	PlayVideo( string url, bool showControls, bool supportLandscape, bool supportPortrait )
	{
		LogUtil.Log( "Movie url: " + url );
		
		Platforms.Instance.PlayMovie( url, showControls, supportLandscape, supportPortrait );
	}
}
