// Stands in for the Ultimate Mobile share sheet (UM_ShareUtility): prints what is shared and the image size.
using UnityEngine;

public static class UM_ShareUtility
{
	public static void FacebookShare (string message, Texture2D image)
	{
		Print ("facebook", message, image);
	}

	public static void TwitterShare (string message, Texture2D image)
	{
		Print ("twitter", message, image);
	}

	public static void ShareMedia (string caption, string message, Texture2D image)
	{
		Print ("media (" + caption + ")", message, image);
	}

	static void Print (string where, string message, Texture2D image)
	{
		Host.Out.WriteLine ("Share: " + where + " " + message + (image != null ? " image " + image.width + "x" + image.height : ""));
	}
}
