using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using AdAssemblyCSharp;
using ConfigCSharp;
using DravaRio;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The data files in src/Resources, each read by the code that reads it in the game.</summary>
    public class ResourcesTests : EngineTest
    {
        const int Cities = 15; // city 0 (pasta street) .. 14 (space street)

        static string ResourceText(string name)
        {
            var asset = Resources.Load(name) as TextAsset;
            Assert.True(asset != null, "Resources/" + name + " not found");
            return asset.text;
        }

        [Fact]
        public void EveryResourcesLoadInSrc_FindsItsFile()
        {
            string src = Path.Combine(SolutionFolder(), "src");
            var names = Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories)
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"Resources\.Load\s*(?:<TextAsset>)?\s*\(\s*""([^""]+)""").Cast<Match>())
                .Select(m => m.Groups[1].Value).Distinct().ToList();
            Assert.NotEmpty(names);
            foreach (string name in names)
                Assert.True(Resources.Load<TextAsset>(name) != null, "Resources/" + name + " not found");
        }

        /// LevelData.ReadFromFile for every level of every city, challenge and seasonal event; each level must give the
        /// rows CustomerHandler.LoadLevel parses (id, item count, wait, spawn time, at most that many items).
        [Fact]
        public void LevelFiles_EveryLevel_GivesATargetATimeAndCustomersTheKitchenCanRead()
        {
            CitySelectionState.isPlayButtonClicked = false;
            for (int city = 0; city < Cities; city++)
            {
                Global.cityID = city;
                for (Global.levelNumber = 1; Global.levelNumber <= Global.totalLevelsPerCity[city]; Global.levelNumber++)
                    AssertLevelRead("city " + city + " level " + Global.levelNumber);

                Global.isChallengeEnabled[city] = Global.isChallangeUnlocked[city] = true;
                Global.isChallangeCompleted[city] = false;
                for (Global.challangeLevelNumber = 1; Global.challangeLevelNumber <= Global.totalChallengeLevelsPerCity[city]; Global.challangeLevelNumber++)
                    AssertLevelRead("city " + city + " challenge " + Global.challangeLevelNumber);
                Global.isChallengeEnabled[city] = Global.isChallangeUnlocked[city] = false;
            }

            Global.cityID = 0;
            SeasonalEventManager.isSeasonalEventRunning = true;
            SeasonalEventManager.IsSeasonalEventClicked = 1;
            for (Global.seasonalEventLevelNo = 1; Global.seasonalEventLevelNo <= 15; Global.seasonalEventLevelNo++)
                AssertLevelRead("seasonal event level " + Global.seasonalEventLevelNo);
            SeasonalEventManager.isSeasonalEventRunning = false;
            SeasonalEventManager.IsSeasonalEventClicked = 0;
            Global.levelNumber = 0;
        }

        static void AssertLevelRead(string what)
        {
            // ParseLevelData keeps the previous level's values when a level is missing: clear them first.
            LevelData.maxCustomer = 0;
            LevelData.level = null;
            LevelData.levelTarget[0] = 0;
            LevelData.levelTimer = 0;
            LevelData.ReadFromFile();
            Assert.True(LevelData.maxCustomer > 0 && LevelData.levelTarget[0] > 0 && LevelData.levelTimer > 0, what + ": no SIZE/TARGET/TIME");
            for (int i = 0; i < LevelData.maxCustomer; i++)
            {
                int count;
                Assert.True(int.TryParse(LevelData.level[i, 0], out _) & int.TryParse(LevelData.level[i, 1], out count)
                    & int.TryParse(LevelData.level[i, 2], out _) & int.TryParse(LevelData.level[i, 3], out _), what + ": customer row " + i);
                string[] items = LevelData.level[i, 4].Split('|');
                Assert.True(items.Length <= count && items.All(x => int.TryParse(x.Trim(), out _)), what + ": items of customer " + i);
            }
        }

        /// ConfigResponse.ParseGameDataResult runs its nine parsers in order; a throw stops the rest.
        [Fact]
        public void ServerData_GameDataParsers_AllRunAndFillTheTablesOfEveryCity()
        {
            ServerDataHandler.reachedCounter = string.Empty;
            new ConfigResponse().ParseGameDataResult(ResourceText("ServerData"));

            Assert.EndsWith("900 ", ServerDataHandler.reachedCounter);
            Assert.Equal(100, UpgradeManager.playerXP.initialTarget);
            Assert.Equal(Cities, UpgradeManager.applianceUpgradePerCity.Length);
            Assert.All(UpgradeManager.applianceUpgradePerCity, c => Assert.NotEmpty(c.applianceUpgrade));
            Assert.Equal(Cities, FryingPanDetails.dishBurnTime.Length);
            Assert.NotEmpty(DailyRewardSystem.claimAmount);
        }

        /// ServerIAPHandler with no live version reads the bundled catalogue, its texts and the sprite bundle.
        [Fact]
        public void ServerControlData_IapCatalogueFallback_LoadsPricesTextsAndSprites()
        {
            ServerIAPHandler.serverControlFileLiveVersion = "-1";
            var handler = new GameObject("ServerIAPHandler").AddComponent<ServerIAPHandler>();

            Assert.True(RunUntil(() => handler.Purchaser != null, 5f), "the catalogue never loaded");
            Assert.Equal(1.99f, handler.originalPriceInUsd["combo_pack_cms_5"]);
            Assert.Contains("Kitchen Supplies", handler.serverControlLocalizedJSON); // ms_title from ServerControlLocalizedData
            Assert.NotEmpty(ServerIAPHandler.AssetBundleSprites);
        }

        /// A saved sprite bundle that no longer loads (an empty file) is fetched again; with no live catalogue to fetch,
        /// the bundled one is read. The splash's sign-in waits for this catalogue.
        [Fact]
        public void ServerControlData_SavedSpriteBundleUnreadable_CatalogueStillLoads()
        {
            ServerIAPHandler.serverControlFileLiveVersion = "-1";
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "servercontrolassetbundle"), new byte[0]);
            var handler = new GameObject("ServerIAPHandler").AddComponent<ServerIAPHandler>();

            Assert.True(Boot.RunUntil(() => handler.Purchaser != null, 5f), "the catalogue never loaded"); // its web calls answered
            Assert.True(handler.isDownloadDone);
        }

        /// The bundled sheets SessionHandler falls back to offline; CoinToGemConverter reads party-bus row 4.
        [Fact]
        public void PartyBusAndOfferSheets_ReadByServerDataConfigHandler()
        {
            var config = ScriptableObject.CreateInstance<ServerDataConfigHandler>();
            config.ReadPartyConfigFromResources();
            Assert.True(config.partyBusConfig.Length >= 5);
            Assert.Equal(500, config.partyBusConfig[0].coinCost);
            Assert.All(config.partyBusConfig, row => Assert.True(row.coinCost > 0 && row.payoutGem > 0 && row.targetSession > 0));

            InAppPurchaseScript.typeOfPayer = TypeOfPayer.NonPayer;
            ServerDataConfigHandler.IsStarterPackExpired = false;
            config.ReadOfferConfigFromResources();
            Assert.Equal("Starter Pack", config.nonPayerData.Single().offerTitle);
            Assert.NotEmpty(config.payerData);

            ServerDataConfigHandler.IsStarterPackExpired = true;
            foreach (string type in new[] { "Monthly", "Fortnightly" })
            {
                Global.currentOfferType = type;
                config.ReadOfferConfigFromResources();
                Assert.NotEmpty(config.nonPayerData);
                Assert.All(config.nonPayerData.Concat(config.payerData), o => Assert.False(string.IsNullOrEmpty(o.offer_Sku)));
            }
        }

        /// With the server's quest version equal to the device's, DailyQuestServerHandler takes Resources/DailyQuestServerData.
        [Fact]
        public void DailyQuestServerData_ParsedByDailyQuestServerHandler()
        {
            Global.isDailyQuestEnabledFromServer = false;
            DailyQuestServerHandler.str_DailyQuestServerVersionNumber = "1.0.0";
            var handler = new GameObject("DailyQuestServerHandler").AddComponent<DailyQuestServerHandler>();
            handler.DownloadDataFromServer();

            Assert.True(RunUntil(() => handler._dailyQuestHudServerData.Count > 0, 5f), "quests never parsed");
            var quests = handler.lis_CookTypeDatas.Concat(handler.lis_ServeTypeDatas).Concat(handler.lis_CustomerMoodTypeDatas).Concat(handler.lis_ActivityTypeDatas).ToList();
            Assert.True(handler.lis_CookTypeDatas.Count > 0 && handler.lis_ServeTypeDatas.Count > 0 && handler.lis_CustomerMoodTypeDatas.Count > 0 && handler.lis_ActivityTypeDatas.Count > 0);
            // One reward list per city, each with a value per repeat level of the target.
            Assert.All(quests, q => Assert.True(q.arr_iRewardValues.Count == Cities && q.arr_iRewardValues.All(r => r.Length == q.arr_iTargetCount.Length)));
            Assert.Equal(100, handler._dailyQuestHudServerData[0].iCoinReward);
            // The grand reward (last Common entry, "grand/1/x2") is doubled and a plain copy appended for the timer.
            var hud = handler._dailyQuestHudServerData;
            Assert.Equal(2 * hud[hud.Count - 1].iCoinReward, hud[hud.Count - 2].iCoinReward);
        }

        [Fact]
        public void Localization_KnownKeyAndEveryLiteralKeyInSrc_Resolve()
        {
            Localization.language = "English";
            Assert.Equal("Facebook login was cancelled.", Localization.Get("FBloginCancelled"));
            // A key whose English text is the key itself ("coins") is known when a row starts with it.
            var rows = new HashSet<string>(ResourceText("Localization").Split('\n').Select(l => l.Split(',')[0].Trim()));
            string src = Path.Combine(SolutionFolder(), "src");
            var missing = Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories)
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"Localization\.Get\s*\(\s*""([^""]+)""\s*\)").Cast<Match>())
                .Select(m => m.Groups[1].Value).Distinct().Where(k => Localization.Get(k) == k && !rows.Contains(k)).ToList();
            Assert.Empty(missing);
        }

        /// SettingScript and RateUsState fill these templates by replacing their Replace* marks.
        [Fact]
        public void MailTemplates_HoldEveryMarkTheCodeFills()
        {
            string mail = ResourceText("MailText");
            foreach (string mark in new[] { "ReplaceTime", "ReplaceGameVersion", "ReplacePlatform", "ReplaceDevice", "ReplaceUIID", "ReplaceFBID",
                "ReplaceGoogleID", "ReplaceFCMRegisterationID", "ReplaceGAID", "ReplaceUserMode", "ReplaceUserID" })
                Assert.Contains(mark, mail);
            string delete = ResourceText("MailForDelete");
            foreach (string mark in new[] { "ReplaceTime", "ReplaceUIID", "ReplaceFCMRegisterationID", "ReplaceIDFAID", "ReplaceUserMode", "ReplaceUserID" })
                Assert.Contains(mark, delete);
        }

        [Fact]
        public void DravaRioSDKConfig_LoadsAValidConfig()
        {
            DravaRioSDKConfig config = DravaRioSDKConfig.LoadFromResources();
            Assert.True(config != null && config.IsValid);
        }

        static string SolutionFolder([CallerFilePath] string thisFile = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", ".."));
        }
    }
}
