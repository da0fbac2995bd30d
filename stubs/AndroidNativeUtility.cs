// Stand-in for the Android native utility plug-in: prints the store page it would open.
using UnityEngine;

public static class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string url)
	{
		Debug.Log("Open page: " + url);
	}
}
