/*
 * Shared helpers: a global pause flag read by Spawner and TouchScript, screen-to-world conversions
 * and a font size chosen by screen width.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public enum ADCVideoZoneType
{
    None = 0,
    Interstitial = 1,
    V4VC = 2 
};

public class Utility
{
	public Utility ()
	{ }
	
	public static readonly string MOBFOXID="YOUR_MOBFOX_ID";
	public static bool gamepaused=false;
	
	public static string FBADRESS="http://www.facebook.com/lorvotra";
	
	
	/// <summary>
	/// Treats the view as spanning x -7.5 to 7.5: on an 800-pixel screen, pixel 400 maps to 0.
	/// </summary>
	public static float ConvertWidthToCoordinates(int pixels)
	{

			return -7.5f+15.0f*(((float)pixels)/Screen.width);
	}
	
	public static float ConvertWidthToPixels(float Coordinates)	
	{
		
			return ((Coordinates+7.5f)/15.0f)*Screen.width;
	}
	
	
	public static float ConvertHeightToCoordinates(int pixels)
	{

			return -5.0f+10.0f*(((float)pixels)/Screen.height);
	}

	/// <summary>
	/// Coordinate 5 gives 0 and -5 gives Screen.height, so pixels count from the top, while
	/// ConvertHeightToCoordinates counts from the bottom.
	/// </summary>
	public static float ConvertHeightToPixels(float Coordinates)
	{
		
			return (((-1)*Coordinates+5.0f)/10.0f)*Screen.height;
	}
	
	/// <summary>
	/// A 720-pixel-wide screen gets 22; the initial 18 is always replaced.
	/// </summary>
	public static int getStandardFontSize()
	{
			
			int fontsize = 18;

			if (Screen.width <= 480)
            {
                fontsize = 20;
            }
            else if (Screen.width <= 800)
            {
                fontsize = 22;
            }
            else if (Screen.width <= 854)
            {
                fontsize = 26;
            }
            else if (Screen.width <= 1024)
            {
                fontsize = 30;
            }
			else 
            {
                fontsize = 34;
            }
			return fontsize;
		
	}
}
