using System.Linq;
using Firebase.Analytics;
using Host;
using UnityEngine;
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
			Assert.Contains(FirebaseAnalytics.LoggedEvents, e => e.Key == "app_launch");
		}
	}
}
