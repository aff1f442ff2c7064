// Stands in for Google Play Games Services for Unity (GooglePlayGames, .BasicApi, .BasicApi.SavedGame).
// There is no Play Games account here: the platform takes its configuration and is activated, and
// sign-in stays with the engine's Social.localUser, which is not authenticated unless a test
// authenticates it; IsAuthenticated reports that user.
using System;
using UnityEngine;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform instance;

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null) instance = new PlayGamesPlatform(PlayGamesClientConfiguration.DefaultConfiguration);
				return instance;
			}
		}

		public PlayGamesClientConfiguration Configuration { get; private set; }
		public bool Activated { get; private set; }

		PlayGamesPlatform(PlayGamesClientConfiguration configuration)
		{
			Configuration = configuration;
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			if (instance == null) instance = new PlayGamesPlatform(configuration);
		}

		public static PlayGamesPlatform Activate()
		{
			Instance.Activated = true;
			return Instance;
		}

		public bool IsAuthenticated()
		{
			return Social.localUser.authenticated;
		}

		public void SignOut()
		{
			Debug.Log("[Play Games stand-in] SignOut");
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

		public bool EnableSavedGames { get; private set; }

		public class Builder
		{
			bool savedGames;

			public Builder EnableSavedGames()
			{
				savedGames = true;
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration { EnableSavedGames = savedGames };
			}
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public interface ISavedGameMetadata
	{
		bool IsOpen { get; }
		string Filename { get; }
		string Description { get; }
		TimeSpan TotalTimePlayed { get; }
		DateTime LastModifiedTimestamp { get; }
	}
}
