// Stands in for the TopicsAndProperties plug-in (push-notification topic subscriptions and player
// user-properties for segmenting). Nothing is sent to a messaging service: the topics subscribed to
// and the properties set are kept in memory (TopicsManager.Subscribed, PropertiesManager.Properties)
// and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TopicsAndProperties
{
	public static class TopicsName
	{
		public const string topic_last_level_stuck = "last_level_stuck";
	}

	public static class TopicsJson
	{
		public static class Topics
		{
			public const string ftue_party_bus_completed = "ftue_party_bus_completed";
			public const string party_bus_avoiders = "party_bus_avoiders";
			public const string party_bus_engagers = "party_bus_engagers";
			public const string party_bus_high_frequency_engagers = "party_bus_high_frequency_engagers";
			public const string party_bus_medium_volume_engagers = "party_bus_medium_volume_engagers";
			public const string party_bus_high_volume_engagers = "party_bus_high_volume_engagers";
		}
	}

	public static class Constants
	{
		public enum Topics
		{
			challenge_mode_engagers,
			challenge_mode_slackers,
			challenge_mode_avoiders,
			challenge_mode_last_day_slackers
		}

		public static class ChallengeModeDay
		{
			public const string Friday = "friday";
			public const string Saturday = "saturday";
			public const string Sunday = "sunday";
		}
	}

	public class TopicsManager
	{
		static readonly TopicsManager instance = new TopicsManager();

		public readonly HashSet<string> Subscribed = new HashSet<string>();

		public static TopicsManager GetInstance() { return instance; }

		public void SubscribeToTopic(params string[] topics)
		{
			foreach (string topic in topics)
			{
				if (Subscribed.Add(topic)) Debug.Log("[Topics stand-in] subscribed to " + topic);
			}
		}

		public void UnsubscribeToTopic(params string[] topics)
		{
			foreach (string topic in topics)
			{
				if (Subscribed.Remove(topic)) Debug.Log("[Topics stand-in] unsubscribed from " + topic);
			}
		}
	}

	public class PropertiesManager
	{
		static readonly PropertiesManager instance = new PropertiesManager();

		public readonly Dictionary<string, object> Properties = new Dictionary<string, object>();

		public static PropertiesManager GetInstance() { return instance; }

		void Set(string name, object value)
		{
			Properties[name] = value;
			Debug.Log("[Properties stand-in] " + name + " = " + value);
		}

		public void SetChallengeModeActive(bool value) { Set("challenge_mode_active", value); }
		public void SetChallengeModeClearance(int value) { Set("challenge_mode_clearance", value); }
		public void SetChallengeModeDay(string value) { Set("challenge_mode_day", value); }
		public void SetLastActiveDate(string value) { Set("last_active_date", value); }
		public void SetLastLevelPlayed(int value) { Set("last_level_played", value); }
		public void SetLastLocationPlayed(int value) { Set("last_location_played", value); }
		public void SetLastPartyClaimTime(string value) { Set("last_party_claim_time", value); }
		public void SetLastPartyStartTime(string value) { Set("last_party_start_time", value); }
		public void SetLastPurchaseTime(string value) { Set("last_purchase_time", value); }
		public void SetPlayerFirstLaunchDate(string value) { Set("player_first_launch_date", value); }
		public void SetPlayerMaxAge(int value) { Set("player_max_age", value); }
		public void SetPlayerSessionFrequency(float value) { Set("player_session_frequency", value); }
		public void SetPlayerTotalChallengesBoughtIn(int value) { Set("player_total_challenges_bought_in", value); }
		public void SetPlayerTotalChallengesCleared(int value) { Set("player_total_challenges_cleared", value); }
		public void SetPlayerTotalConversions(int value) { Set("player_total_conversions", value); }
		public void SetPlayerTotalLocationsOpened(int value) { Set("player_total_locations_opened", value); }
		public void SetPlayerTotalPartiesStarted(int value) { Set("player_total_parties_started", value); }
		public void SetPlayerTotalRevenue(float value) { Set("player_total_revenue", value); }
		public void SetPlayerTotalSessions(int value) { Set("player_total_sessions", value); }
		public void SetStatPartyActive(bool value) { Set("stat_party_active", value); }
		public void SetStatPastaLevel(int value) { Set("stat_pasta_level", value); }
		public void SetTotalAdsViewed(int value) { Set("total_ads_viewed", value); }
		public void SetTotalOffersCompleted(int value) { Set("total_offers_completed", value); }
	}
}
