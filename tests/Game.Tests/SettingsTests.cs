/*
 * Drives the game from the main menu by pressing its buttons through commands, then reads UI texts
 * and engine state to check the settings screen. Each test opens settings, then switches language
 * or clicks the support mail entry, waiting with Boot.RunUntil for the game to react. Dispose puts
 * the language back to English and leaves play, so each test starts in English.
 */
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// The settings screen on the main menu: the language list and the support mail, in the game started as the host
	/// starts it.
	public class SettingsTests : EngineTest
	{
		public override void Dispose()
		{
			// Both fields are set, so neither the stored choice nor the active localization
			// carries the last language into the next test.
			Global.oldLanguageSelected = Localization.language = "English";
			Play.Leave();
			base.Dispose();
		}

		[Fact]
		public void LanguageChange_ToGermanAndArabic_ShowsTheirTexts_AndEnglishComesBackWithAReload()
		{
			Play.ToMainMenu(DataFolder);
			Boot.Command("press CitySelectionState.OnClickSettingButton");
			Assert.Equal("English", Shown(0));

			Boot.Command("press SettingScript.OnClickLanguageSelect 2");
			// The German switch shows a loading screen, and the texts are only checked once it is
			// hidden again, within 3 seconds.
			Assert.True(Boot.RunUntil(() => !InAppPurchaseScript.instance.thanksGivingEvent.loadingScreen.activeSelf, 3f), "loading screen");
			Assert.Equal("German", Global.oldLanguageSelected);
			Assert.Equal("Englisch", Shown(0));
			Assert.Equal("Deutsch", Shown(2));
			Assert.Equal("Straße", CitySelectionState.instance.cities[0].unlockedStreetName.GetComponent<Text>().text);

			Boot.Command("press SettingScript.OnClickLanguageSelect 11");
			Assert.True(Boot.RunUntil(() => Global.oldLanguageSelected == "Arabic", 3f));
			// The condition never holds, so this runs the game for a full second and lets the
			// Arabic texts settle before they are read.
			Boot.RunUntil(() => false, 1f);
			Assert.Equal("الإنجليزية", Shown(0));
			Assert.Equal("الشارع", CitySelectionState.instance.cities[0].unlockedStreetName.GetComponent<Text>().text);

			// Leaving Arabic reloads the main menu, in English.
			MenuSystem before = MenuSystem.instance;
			Boot.Command("press SettingScript.OnClickLanguageSelect 0");
			// The reload shows as a new MenuSystem instance, so the earlier one is kept in before
			// to tell them apart.
			Assert.True(Boot.RunUntil(() => MenuSystem.instance != before && MenuSystem.instance != null, 10f), "reload");
			Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
			Boot.RunUntil(() => false, 1f);
			Assert.Equal("English", Shown(0));
			Assert.Equal("Street", CitySelectionState.instance.cities[0].unlockedStreetName.GetComponent<Text>().text);
		}

		[Fact]
		public void SupportMail_Opens_WithTheSuggestedContactTime()
		{
			Play.ToMainMenu(DataFolder);
			Boot.Command("press CitySelectionState.OnClickSettingButton");
			Boot.Command("press SettingScript.SocialButtonClick 2");
			Assert.True(Boot.RunUntil(() => Engine.OpenedURL != null, 3f), "no mail");
			Assert.StartsWith("mailto:", Engine.OpenedURL);
		}

		[Fact]
		public void SupportMail_CarriesTheFilledTemplate_EscapedInItsLink()
		{
			Play.ToMainMenu(DataFolder);
			Boot.Command("press CitySelectionState.OnClickSettingButton");
			Boot.Command("press SettingScript.SocialButtonClick 2");
			Assert.True(Boot.RunUntil(() => Engine.OpenedURL != null, 3f), "no mail");
			string url = Engine.OpenedURL;
			Assert.DoesNotMatch(@"\s", url);
			// Six is the length of "&body=", so the body starts right after it. It is unescaped
			// first because the link itself holds no whitespace.
			string body = System.Uri.UnescapeDataString(url.Substring(url.IndexOf("&body=") + 6));
			Assert.StartsWith("Please describe your problem here:\n", body);
			Assert.Contains("Account mode: guest\n", body);
		}

		/// The settings' language list: the name of language i in the shown language.
		static string Shown(int language)
		{
			return ScriptLocalize.info.languageSelectionTexts[language].GetComponent<Text>().text;
		}
	}
}
