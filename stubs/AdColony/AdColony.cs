// Stand-in for the AdColony video-ad plug-in. After Configure, a later frame reports each zone's video
// available; OfferV4VC "plays" it and reports a reward of zoneReward coins, the zone setting that the ad
// network holds in the real service and that the example sets here.
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
	public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);
	public delegate void V4VCResultDelegate(bool success, string currencyName, int currencyAwarded);

	public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;
	public static V4VCResultDelegate OnV4VCResult;
	public static int zoneReward;
	static readonly List<string> available = new List<string>();

	internal static void reset()
	{
		available.Clear();
		OnAdAvailabilityChange = null;
		OnV4VCResult = null;
		zoneReward = 0;
	}

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		Engine.later(() => {
			foreach (string zone in zoneIds)
			{
				available.Add(zone);
				if (OnAdAvailabilityChange != null) OnAdAvailabilityChange(true, zone);
			}
		});
	}

	public static bool IsVideoAvailable(string zoneId) { return available.Contains(zoneId); }

	public static void OfferV4VC(bool showPopup, string zoneId)
	{
		Engine.print("video: played zone " + zoneId + ", reward " + zoneReward);
		if (OnV4VCResult != null) OnV4VCResult(true, "coins", zoneReward);
	}
}
