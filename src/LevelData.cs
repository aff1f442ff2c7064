/*
 * Loads the settings for the level about to be played from a JSON text asset and stores them in
 * static fields. ReadFromFile picks the seasonal event, challenge, demo or normal city data and
 * the level index, then reads it through ReadGameData and ParseLevelData. The asset text is cached
 * in Global.levelGamedata, and ReadFromFile clears that cache first so each call loads it again.
 * Parsing fills maxCustomer, levelTarget[0], levelTimer and the level grid of customer rows. It
 * also saves the count of finished levels to PlayerPrefs and updates the last level topic
 * subscription.
 */
using System;
using UnityEngine;
using MiniJSON;
using System.Collections.Generic;
using TopicsAndProperties;
using System.Linq;

public class LevelData
{
    /// <summary>
    /// Only the first entry is replaced, by the TARGET value. The others keep these defaults.
    /// </summary>
    public static int[] levelTarget = new int[] { 95, 1, 1 };
    private static int maxEntry = 5;
    public static int maxCustomer;
    /// <summary>
    /// Indexed as [customer row, entry], with each cell holding one comma-separated value from a
    /// customer key.
    /// </summary>
    public static string[,] level;
    public static float levelTimer;

    public static void ReadFromFile()
    {
        Global.levelGamedata = null;

        // The checks run in order: seasonal event, challenge, demo, normal. For example, level 3
        // of city 2 with 40 levels per city reads index 3 + 2 * 40 = 83.
        if (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1)
            ReadGameData("SeasonalEventData", Global.seasonalEventLevelNo);
        else if (Global.isChallengeEnabled[Global.cityID] && Global.isChallangeUnlocked[Global.cityID] && !CitySelectionState.isPlayButtonClicked)
            ReadGameData("ChallengeModeData", Global.challangeLevelNumber + Global.cityID * Global.totalChallengeLevelsPerCity[Global.cityID]);
        else if (ServerDataHandler.OpenDemoLevel)
             ReadGameData("CityLevelData", 0);
        else
             ReadGameData("CityLevelData", Global.levelNumber + Global.cityID * Global.totalLevelsPerCity[Global.cityID]);

        // Last Level Topic: 30th Level for Ice Cream City and 40th Level for others
        if(Global.cityID == (int)CityName.IceCreamCity)
        {
            if (Global.levelNumber == 30)
            {
                Debug.Log("Here " + TopicsName.topic_last_level_stuck + " sub");
                TopicsManager.GetInstance().SubscribeToTopic(TopicsName.topic_last_level_stuck);
            }
            else
            {
                Debug.Log("Here " + TopicsName.topic_last_level_stuck + " unsub");
                TopicsManager.GetInstance().UnsubscribeToTopic(new string[] { TopicsName.topic_last_level_stuck });
            }
        }
        else
        {
            if (Global.levelNumber == 40)
            {
                Debug.Log("Here " + TopicsName.topic_last_level_stuck + " sub");
                TopicsManager.GetInstance().SubscribeToTopic(TopicsName.topic_last_level_stuck);
            }
            else
            {
                Debug.Log("Here " + TopicsName.topic_last_level_stuck + " unsub");
                TopicsManager.GetInstance().UnsubscribeToTopic(new string[] { TopicsName.topic_last_level_stuck });
            }
        }
    }


    public static void ReadGameData(string fileName, int levelNo)
    {
        if (string.IsNullOrEmpty(Global.levelGamedata))
        {
            // The load is tried a second time when the first returns null. If both fail, reading
            // .text throws a NullReferenceException.
            var textAsset = Resources.Load(fileName) as TextAsset;
            if (textAsset == null)
                textAsset = Resources.Load(fileName) as TextAsset;
            Global.levelGamedata = textAsset.text;
        }

        ParseLevelData(Global.levelGamedata, levelNo);


    }
    public static void ParseLevelData(string jsonString, int levelNo)
    {
        // The key prefix repeats the branch choice made in ReadFromFile. The demo level falls into
        // the last branch and reads "Level0". If no key matches, list stays empty and nothing is
        // parsed.
        var dict = Json.Deserialize(jsonString) as Dictionary<string, object>;
        var list = new List<object>();

        if (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1)
        {
            if (dict.ContainsKey("SeasonalEventLevel" + levelNo) && dict["SeasonalEventLevel" + levelNo] != null)
                list = dict["SeasonalEventLevel" + levelNo] as List<object>;
        }
        else if (Global.isChallengeEnabled[Global.cityID] && Global.isChallangeUnlocked[Global.cityID] && !CitySelectionState.isPlayButtonClicked)
        {
            if (dict.ContainsKey("ChallengeLevel" + levelNo) && dict["ChallengeLevel" + levelNo] != null)
                list = dict["ChallengeLevel" + levelNo] as List<object>;
        }
        else
        {
            if (dict.ContainsKey("Level" + levelNo) && dict["Level" + levelNo] != null)
                list = dict["Level" + levelNo] as List<object>;
        }
  

        int levelCount = 0;
        // Counts levels with at least one star. City i's block starts at i times its own level
        // count, so a city with index 1 and 40 levels covers indices 40 to 79.
        for (int i = 0; i < Global.totalCitiesImplemented; ++i)
        {
            int levelToBeStarted = i * Global.totalLevelsPerCity[i];

            for (int j = levelToBeStarted; j < levelToBeStarted + Global.totalLevelsPerCity[i]; ++j)
            {
                if (Global.starsAchievedPerLevel[j] > 0)
                {
                    levelCount++;
                }
            }
        }
        PlayerPrefs.SetInt("levelCompletedForQuest", levelCount);

        int r = 0;
        // Any exception, such as a bad number or a row past the grid bounds, is swallowed. The
        // fields then keep whatever was set before it.
        try
        {
            if ((dict.ContainsKey("SeasonalEventLevel" + levelNo) && dict["SeasonalEventLevel" + levelNo] != null && SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1) || (Global.isChallengeEnabled[Global.cityID] && dict.ContainsKey("ChallengeLevel" + levelNo) && dict["ChallengeLevel" + levelNo] != null && !CitySelectionState.isPlayButtonClicked) || (dict.ContainsKey("Level" + levelNo) && dict["Level" + levelNo] != null))
            {
                foreach (var item in list)
                {
                    var dictLevel = item as Dictionary<string, object>;
                    // Stops scanning once three header keys are seen. r is not reset between
                    // items, so a later item stops after its first recognised key.
                    foreach (KeyValuePair<string, object> pair in dictLevel)
                    {
                        switch (pair.Key)
                        {
                            case "SIZE":
                                maxCustomer = int.Parse(pair.Value.ToString());
                                maxEntry = 5;
                                // A new grid with five columns per customer replaces the previous
                                // level's data.
                                level = new string[maxCustomer, maxEntry];
                                r++;
                                break;
                            case "TARGET":
                                levelTarget[0] = int.Parse(pair.Value.ToString());
                                r++;
                                break;
                            case "TIME":
                                levelTimer = float.Parse(pair.Value.ToString());
                                r++;
                                break;
                        }

                        if (r >= 3)
                            break;
                    }

                    
                    var givenData = new List<CustomerData>();

                    foreach (KeyValuePair<string, object> pair in dictLevel)
                    {
                        // Every key containing a capital "C" is taken as a customer entry.
                        if (pair.Key.ToString().Contains("C"))
                        {
                            givenData.Add(new CustomerData(pair.Key, pair.Value));
                        }
                    }

                    // Sorts by the number after the first character, so "C10" comes after "C2". A
                    // key with no number there throws into the catch.
                    var SortedData = givenData.OrderBy(x => int.Parse(x.Key.Substring(1))).ToList();

                    for (int i = 0; i < SortedData.Count; i++)
                    {
                        // A value "3,1,2" fills level[i,0] = "3", level[i,1] = "1" and level[i,2]
                        // = "2". More than five values, or more rows than SIZE, throws.
                        var itemData = SortedData[i].Obj.ToString().Split(',');

                        for (int j = 0; j < itemData.Length; j++)
                            level[i, j] = itemData[j];
                    }

                }
            }
        }
        catch (Exception)
        {
        }

    }

}

/// <summary>
/// Pairs a customer's JSON key with its raw value so the entries can be sorted by number.
/// </summary>
public class CustomerData
{
    private string key;
    private object obj;

    public CustomerData(string key, object obj)
    {
        this.key = key;
        this.obj = obj;
    }

    public string Key
    {
        get
        {
            return key;
        }

        set
        {
            key = value;
        }
    }
    public object Obj
    {
        get
        {
            return obj;
        }

        set
        {
            obj = value;
        }
    }
}
