// Stand-in for the Flurry ads plug-in (FlurryAndroid, FlurryAndroidManager, FlurryAdPlacement), an ad
// service, not rebuilt: a fetched space has its ad available, and shown or removed ads are printed.
using System;
using System.Collections.Generic;

public enum FlurryAdPlacement
{
	BELOW_TOP_BAR,
	BOTTOM_BANNER
}

public static class FlurryAndroidManager
{
	public static event Action<string> adAvailableForSpaceEvent;

	internal static void Raise(string space)
	{
		if (adAvailableForSpaceEvent != null)
			adAvailableForSpaceEvent(space);
	}

	internal static void Clear()
	{
		adAvailableForSpaceEvent = null;
	}
}

public static class FlurryAndroid
{
	/// <summary>
	/// The ads on screen, by space.
	/// </summary>
	public static Dictionary<string, FlurryAdPlacement> displayed = new Dictionary<string, FlurryAdPlacement>();
	private static HashSet<string> fetched = new HashSet<string>();

	public static void onStartSession(string apiKey, bool firstOption, bool secondOption)
	{
		Console.WriteLine("Ads: session started");
	}

	public static void fetchAdsForSpace(string space, FlurryAdPlacement placement)
	{
		fetched.Add(space);
	}

	public static void checkIfAdIsAvailable(string space, FlurryAdPlacement placement, long timeout)
	{
		if (fetched.Contains(space))
			FlurryAndroidManager.Raise(space);
	}

	public static void displayAd(string space, FlurryAdPlacement placement, long timeout)
	{
		displayed[space] = placement;
		Console.WriteLine("Ad shown: " + space + " at " + placement);
	}

	public static void removeAd(string space)
	{
		FlurryAdPlacement placement;
		if (displayed.TryGetValue(space, out placement))
		{
			displayed.Remove(space);
			Console.WriteLine("Ad removed: " + space + " from " + placement);
		}
	}

	internal static void Clear()
	{
		displayed.Clear();
		fetched.Clear();
		FlurryAndroidManager.Clear();
	}
}
