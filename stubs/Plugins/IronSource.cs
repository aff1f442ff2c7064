// Stands in for the ironSource mediation SDK for Unity (IronSource, IronSourceEvents,
// IronSourcePlacement, IronSourceError). getPlacementInfo answers for the placements the game names,
// with the rewards of the stand-in's own settings (as an app's ironSource dashboard sets them), and null
// for any other. No rewarded video is ever available, so showRewardedVideo shows nothing. Only a test's
// own calls change that: SetPlacementForTest configures a placement, MakeRewardedVideoReadyForTest
// also makes one video ready, and showing it then raises opened, ended, rewarded and closed on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IronSourcePlacement
{
	readonly string placementName, rewardName;
	readonly int rewardAmount;

	public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
	{
		this.placementName = placementName;
		this.rewardName = rewardName;
		this.rewardAmount = rewardAmount;
	}

	public string getPlacementName() { return placementName; }
	public string getRewardName() { return rewardName; }
	public int getRewardAmount() { return rewardAmount; }
}

public class IronSourceError
{
	readonly int code;
	readonly string description;

	public IronSourceError(int errorCode, string errorDescription)
	{
		code = errorCode;
		description = errorDescription;
	}

	public int getCode() { return code; }
	public string getDescription() { return description; }
}

public static class IronSourceEvents
{
	public static event Action onRewardedVideoAdOpenedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action onRewardedVideoAdClosedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdClickedEvent;
	public static event Action onRewardedVideoAdEndedEvent;

	internal static void RaiseShown(IronSourcePlacement placement)
	{
		if (onRewardedVideoAdOpenedEvent != null) onRewardedVideoAdOpenedEvent();
		if (onRewardedVideoAdEndedEvent != null) onRewardedVideoAdEndedEvent();
		if (onRewardedVideoAdRewardedEvent != null) onRewardedVideoAdRewardedEvent(placement);
		if (onRewardedVideoAdClosedEvent != null) onRewardedVideoAdClosedEvent();
	}
}

public class IronSource
{
	static readonly IronSource agent = new IronSource();
	// The stand-in's settings: each placement's reward name and amount (minutes of cool-down, coins, percent).
	readonly Dictionary<string, IronSourcePlacement> placements = new Dictionary<string, IronSourcePlacement>
	{
		{ "Capped_TV", new IronSourcePlacement("Capped_TV", "Gem", 240) },
		{ "Free_Coins", new IronSourcePlacement("Free_Coins", "Coins", 20) },
		{ "Free_Spin", new IronSourcePlacement("Free_Spin", "Minutes", 240) },
		{ "Exterior_Upgrade_Speedup", new IronSourcePlacement("Exterior_Upgrade_Speedup", "Percent", 50) },
		{ "Level_Earning_Booster", new IronSourcePlacement("Level_Earning_Booster", "Percent", 30) },
	};
	int readyVideos;
	string appKey;

	public static IronSource Agent { get { return agent; } }

	/// For tests only: the placement is configured with this reward (as the ironSource dashboard
	/// would configure it), without any video being ready.
	public static void SetPlacementForTest(string placementName, string rewardName, int rewardAmount)
	{
		agent.placements[placementName] = new IronSourcePlacement(placementName, rewardName, rewardAmount);
	}

	/// For tests only: one rewarded video is ready, for this placement with this reward.
	public static void MakeRewardedVideoReadyForTest(string placementName, string rewardName, int rewardAmount)
	{
		SetPlacementForTest(placementName, rewardName, rewardAmount);
		agent.readyVideos++;
	}

	public void init(string appKey)
	{
		this.appKey = appKey;
		Debug.Log("[ironSource stand-in] init: no ad network");
	}

	public void setAdaptersDebug(bool enabled) { }

	public void onApplicationPause(bool isPaused) { }

	public bool isRewardedVideoAvailable()
	{
		return appKey != null && readyVideos > 0;
	}

	public bool isRewardedVideoPlacementCapped(string placementName)
	{
		return false;
	}

	public IronSourcePlacement getPlacementInfo(string placementName)
	{
		IronSourcePlacement placement;
		return placements.TryGetValue(placementName, out placement) ? placement : null;
	}

	public void showRewardedVideo(string placementName)
	{
		if (!isRewardedVideoAvailable())
		{
			Debug.Log("[ironSource stand-in] no rewarded video to show for " + placementName);
			return;
		}
		readyVideos--;
		IronSourcePlacement placement = getPlacementInfo(placementName) ?? new IronSourcePlacement(placementName, "", 0);
		PluginRunner.Later(() => IronSourceEvents.RaiseShown(placement));
	}
}
