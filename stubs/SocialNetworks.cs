// A stand-in for the phone's share sheet: it prints what would be shared.
using UnityEngine;

public class SocialNetworks
{
	public static void ShareURL(string title, string url)
	{
		Debug.Log("Share: " + title + " " + url);
	}
}
