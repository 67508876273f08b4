/*
 * Static screen-layout helpers: rects for the full screen and the bottom banner strip, a button
 * size taken from the smaller screen side, texture loading, and a button drawn with or without the
 * default style.
 */
using UnityEngine;

public static class Interface {

	// The strip at the bottom of the screen kept for an ad banner
	public static float bannerSizeY = 50;

	public static Rect FullScreen
	{
		get { return new Rect(0, 0, Screen.width, Screen.height); }
	}

	public static Rect bannerRect
	{
		get { return new Rect(0, Screen.height - bannerSizeY, Screen.width, bannerSizeY); }
	}

	public static float defaultButtonSizeX
	{
		// At 800 by 480 this is 480/8 = 60.
		get { return Mathf.Min(Screen.width, Screen.height)/8; }
	}

	public static float defaultButtonSizeY
	{
		get { return defaultButtonSizeX; }
	}

	public static Texture2D GetTexture(string name)
	{
		return Resources.Load(name) as Texture2D;
	}

	public static bool Button(Rect rect, Texture2D texture, bool textureOnly)
	{
		if(textureOnly)
			return GUI.Button(rect, texture, new GUIStyle());

		return GUI.Button(rect, texture);
	}
}
