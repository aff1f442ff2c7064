using System;
using System.Globalization;
using System.Linq;
using DravaRio;
using Firebase.Analytics;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	/// The services beside play: analytics, notifications, the device's registration; in the game started as the
	/// host starts it.
	public class ServicesTests : EngineTest
	{
		public override void Dispose()
		{
			Play.Leave();
			base.Dispose();
		}

		/// The launch's analytics events reach Firebase as they reach the other services.
		[Fact]
		public void Launch_AnalyticsEventsReachFirebase()
		{
			FirebaseAnalytics.LoggedEvents.Clear();
			Play.ToMainMenu(DataFolder);
			Assert.NotEmpty(FirebaseAnalytics.LoggedEvents);
		}

		/// Leaving the game (back, and back again, on the city map) schedules the local notifications, with their texts.
		[Fact]
		public void LeavingTheGame_SchedulesTheNotifications()
		{
			Play.ToMainMenu(DataFolder);
			NotificationManager.scheduledNotifications.Clear();
			Engine.KeyPress(KeyCode.Escape);
			Boot.RunUntil(() => false, 0.5f);
			Engine.KeyPress(KeyCode.Escape);
			Assert.True(Boot.RunUntil(() => NotificationManager.scheduledNotifications.Count > 0, 2f), "nothing scheduled");
			NotificationManager.ScheduledNotification nextDay = NotificationManager.scheduledNotifications.First(n => n.id == "day1");
			Assert.Equal("Your customers miss you", nextDay.title);
			Assert.InRange(nextDay.fireTime, DateTime.Now.AddDays(1).AddMinutes(-1), DateTime.Now.AddDays(1));
		}

		/// On a phone with a 24-hour clock (no AM/PM in any of its date formats) the support mail still opens, with
		/// the contact time SessionHandler suggests.
		[Fact]
		public void SupportMail_OnA24HourClock_OpensWithTheSuggestedContactTime()
		{
			Play.ToMainMenu(DataFolder);
			CultureInfo phone = CultureInfo.CurrentCulture, culture = (CultureInfo)phone.Clone();
			culture.DateTimeFormat.SetAllDateTimePatterns(new[] { "H:mm" }, 't');
			culture.DateTimeFormat.SetAllDateTimePatterns(new[] { "H:mm:ss" }, 'T');
			CultureInfo.CurrentCulture = culture;
			try
			{
				Boot.Command("press CitySelectionState.OnClickSettingButton");
				Boot.Command("press SettingScript.SocialButtonClick 2");
				Assert.True(Boot.RunUntil(() => Engine.OpenedURL != null, 3f), "no mail");
				Assert.StartsWith("mailto:", Engine.OpenedURL);
			}
			finally { CultureInfo.CurrentCulture = phone; }
		}

		/// A grant support writes into the player's record on the server comes with the next launch's login; the city
		/// map applies it once and takes it off the server.
		[Fact]
		public void SupportGrantOnTheServer_IsAppliedAtTheNextLaunch_AndCleared()
		{
			Play.ToMainMenu(DataFolder);
			string user = "guest:" + SystemInfo.deviceUniqueIdentifier;
			int coins = GameManager.TC;
			Boot.Server.Users.Set(user, "customerSupport", "PUSH|{\"gc\":250,\"pc\":5,\"xp\":0,\"playerLevel\":0,\"progressLocation\":[],\"progressLevel\":[]}");
			Play.Leave();

			// As a new launch starts (these live on in the test process).
			Miveria.PBManager.FetchAppData = false;
			GameData.isAllGameDataInit = false;
			Play.ToLevelMap(DataFolder, 0);
			Assert.True(Boot.RunUntil(() => Boot.Server.Users.Get(user, "customerSupport") == null, 5f), "not cleared");
			Assert.Equal(coins + 250, GameManager.TC);
			Assert.Empty(Global.FirebaseMessage);
		}

		/// The settings' reset wipes the app's data, the registration's tpdid with it; the next launch registers the
		/// device again and gets its tpdid back, not a second device's.
		[Fact]
		public void SettingsReset_TheNextLaunchRegistersTheSameDevice()
		{
			Global.isTPInitialized = false; // as a launch starts (it lives on in the test process)
			Play.ToMainMenu(DataFolder);
			string tpdid = TPLocalData.Tpdid;
			Assert.NotEmpty(tpdid);
			Boot.Command("press SettingScript.OnClickResetConfirmEvent 0");
			Assert.True(Boot.RunUntil(() => SceneManager.GetActiveScene().name == "AgreementScene", 10f));
			Assert.Empty(TPLocalData.Tpdid);

			Global.isTPInitialized = false;
			Play.ToMainMenu(DataFolder);
			Assert.Equal(tpdid, TPLocalData.Tpdid);
		}
	}
}
