/*
 * Loads quest definitions from a JSON text file cached under persistentDataPath and unpacks them
 * into six Quest arrays and the cityQuestGC string grid. The cache is refreshed from a remote host
 * when no copy exists or at least a day has passed since DailyRewardSystem.lastTimeUserArrived.
 * ReadGameDataFromServer is the coroutine entry point: it downloads if needed and then calls
 * ReadGameData, which prefers the in-memory Global.questData over the file and hands the text to
 * ParseQuestData. ParseQuestData sends the Clear, Collect and Serve sections through
 * ParseQuestType with type codes 1, 2 and 3, which pick one of six parsers for each section's
 * Common and Specific lists, and then builds cityQuestGC from SpecificQuestReward. The parsing
 * methods hide the achievements error popup when they start and show it when they fail, each
 * catching its own exceptions, so the popup reflects the most recent method to start or fail.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using UnityEngine;

public class QuestHandler : MonoBehaviour
{
    /// <summary>
    /// Grid built by ParseQuestData from SpecificQuestReward: one row per key containing gc, in the
    /// order found, and one column per comma-separated part of the first such entry, with cells
    /// kept as strings. Being static, it is shared by every QuestHandler and outlives destroyed
    /// duplicates.
    /// </summary>
    public static string[,] cityQuestGC;

    /// <summary>
    /// Assigned in Start to the QuestHandler that FindObjectOfType returns; other QuestHandlers
    /// destroy themselves, so the kept handler is reached through this field.
    /// </summary>
    public static QuestHandler instance;

    /// <summary>
    /// Each Quest array is replaced whole by its parser, with one slot per JSON entry in list
    /// order; a slot stays null when its entry has none of quest_name, quest_id, quest_description
    /// or quest_cheatValue. This one is filled from Clear.Common with type code 1.
    /// </summary>
    public Quest[] ClearCommon;

    /// <summary>
    /// Filled from the Specific list of the Clear section by ParseClearSpecificQuests.
    /// </summary>
    public Quest[] ClearSpeciific;

    /// <summary>
    /// Filled from Collect.Common by ParseCollectCommonQuests, reached with type code 2.
    /// </summary>
    public Quest[] CollectCommon;

    /// <summary>
    /// Filled from Collect.Specific by ParseCollectSpecificQuests.
    /// </summary>
    public Quest[] CollectSpecific;

    /// <summary>
    /// Filled from Serve.Common by ParseServeCommonQuests, reached with type code 3.
    /// </summary>
    public Quest[] ServeCommon;

    /// <summary>
    /// Filled from Serve.Specific by ParseServeSpecificQuests.
    /// </summary>
    public Quest[] ServeSpecific;

    private static Dictionary<string, int> nextLevelQuests;

    private static Dictionary<string, int> nextLevelQuests_10;

    private static Dictionary<string, int> nextLevelQuests_11;

    private static Dictionary<string, int> nextLevelQuests_12;

    private static Dictionary<string, int> nextLevelQuests_13;

    private static Dictionary<string, int> nextLevelQuests_15;


    // Use this for initialization
    private void Start()
    {
        // Every QuestHandler runs this check; the first to run stores whichever QuestHandler
        // FindObjectOfType returns and marks that object to survive scene loads.
        if (instance == null)
        {
            instance = FindObjectOfType<QuestHandler>();
            DontDestroyOnLoad(instance.gameObject);
        }
        else if (instance != this)
        {
            // A QuestHandler that starts after instance is set, such as one placed in a scene
            // loaded later, removes its own GameObject so duplicates do not accumulate.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Works only when run as a coroutine; yielding while the request is in progress keeps frames
    /// running instead of blocking them.
    /// </summary>
    public IEnumerator ReadGameDataFromServer()
    {
        // Time since lastTimeUserArrived: 23 hours gives TotalDays of about 0.96, so an existing
        // cache is kept, while 25 hours gives about 1.04 and a download is attempted.
        var dayDifference = DateTime.Now - DailyRewardSystem.lastTimeUserArrived;
        if (!ServerDataHandler.instance.IsFileExists("QuestData") || dayDifference.TotalDays >= 1)
        {
            // With no connection the download is skipped and whatever is already cached, possibly
            // nothing, is read below.
            if (MenuSystem.CheckInternetConnection())
            {
                var www =
                    new WWW("https://cdn.example/Food_Truck/QuestData1.txt");
                // WaitUntil checks isDone once per frame, so the coroutine resumes after the
                // request ends, whether it succeeded or failed.
                yield return new WaitUntil(() => www.isDone);
                // An error or an empty body leaves the cache untouched rather than replacing the
                // stored quests with nothing.
                if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
                {
                    if (ServerDataHandler.instance.IsFileExists("QuestData"))
                    {
                        // The cached file is removed only after the download has returned data,
                        // so a failed request keeps the old data.
                        File.Delete(Application.persistentDataPath + "/QuestData.txt");
                    }
                    // StreamWriter creates the file anew; WriteLine adds a line terminator, which
                    // the Trim in ReadGameData removes again.
                    var objWritter = new StreamWriter(Application.persistentDataPath + "/QuestData.txt");
                    objWritter.WriteLine(www.text);
                    objWritter.Close();
                }
            }
        }
        // Reached on every path through the checks above, so parsing follows whether the download
        // succeeded, failed or was skipped.
        ReadGameData("QuestData.txt");
    }


    /// <summary>
    /// Reads QuestData.txt under persistentDataPath into Global.questData when that string is still
    /// empty, then parses it or shows the error popup.
    /// </summary>
    public void ReadGameData(string fileName)
    {
        // Only a null or empty cached string causes a disk read. A missing file leaves the
        // string empty.
        if (string.IsNullOrEmpty(Global.questData))
        {
            // Hides a popup left by an earlier failed load before the file is tried.
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(false);
            if (File.Exists(Application.persistentDataPath + "/QuestData.txt"))
            {
                var objReader =
                    new StreamReader(
                        Application.persistentDataPath + "/QuestData.txt");

                string data = objReader.ReadToEnd();
                objReader.Close();
                // Trim strips the trailing line terminator written by ReadGameDataFromServer and
                // any other surrounding whitespace.
                Global.questData = data.Trim();
            }
        }

        // Global.questData persists between calls, so once it is set, later calls reparse the same
        // string without reading the disk, even right after a new download has been written.
        if (!string.IsNullOrEmpty(Global.questData))
        {
            ParseQuestData(Global.questData);
        }
        else
        {
            // Shown only when neither the cached string nor the file gave any text.
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(true);
        }
    }

    /// <summary>
    /// Expects a JSON object holding Clear, Collect, Serve and SpecificQuestReward, read in that
    /// order; the indexer throws KeyNotFoundException for an absent key, so the catch shows the
    /// popup and the keys after it are not read.
    /// </summary>
    public void ParseQuestData(string jsonString)
    {
        try
        {
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(false);
            // Json.Deserialize gives a Dictionary<string, object> for a JSON object; anything else
            // becomes null through as, and the first indexer below then throws into the catch.
            var parsedData = Json.Deserialize(jsonString) as Dictionary<string, object>;
            var clearQuestDict = new Dictionary<string, object>();
            var collectQuestDict = new Dictionary<string, object>();
            var serveQuestDict = new Dictionary<string, object>();
            var specificRewards = new List<object>();


            // A key holding JSON null just skips its section; a value that is not an object is
            // passed on as null and fails inside ParseQuestType, which catches it.
            if (parsedData["Clear"] != null)
            {
                clearQuestDict = parsedData["Clear"] as Dictionary<string, object>;
                // The type code must match the switch in ParseQuestType: 1 for Clear, 2 for
                // Collect, 3 for Serve.
                ParseQuestType(clearQuestDict, 1);
            }
            if (parsedData["Collect"] != null)
            {
                collectQuestDict = parsedData["Collect"] as Dictionary<string, object>;
                ParseQuestType(collectQuestDict, 2);
            }
            if (parsedData["Serve"] != null)
            {
                serveQuestDict = parsedData["Serve"] as Dictionary<string, object>;
                ParseQuestType(serveQuestDict, 3);
            }
            if (parsedData["SpecificQuestReward"] != null)
            {
                // Expects a list of objects; an element that is not an object becomes null and
                // enumerating it throws into the catch below.
                specificRewards = parsedData["SpecificQuestReward"] as List<object>;
                var cityGC = new List<CustomerData>();
                // Rows are collected across all elements in list order and, inside one element, in
                // its enumeration order, which fixes each row's index in cityQuestGC.
                foreach (object data in specificRewards)
                    {
                        var questSpecificDict = data as Dictionary<string, object>;
                        foreach (var questData in questSpecificDict)
                    {
                        // Contains matches gc anywhere in the key, so gc1 and city_gc are both
                        // taken while keys without gc are ignored.
                        if (questData.Key.ToString().Contains("gc"))
                        {
                            cityGC.Add(new CustomerData(questData.Key, questData.Value));
                        }
                    }
                    }
                // The column count comes from the first collected entry only; if no key contained
                // gc, cityGC[0] throws and the popup is shown with cityQuestGC left as it was.
                var cityG = cityGC[0].Obj.ToString().Split(',');
                // If the first entry's text is 10,20,30 and two rows were found, the grid is 2 by
                // 3; a later row with four parts throws IndexOutOfRangeException at its fourth
                // part after the grid is already assigned, and a row with two parts leaves its
                // last cell null.
                cityQuestGC = new string[cityGC.Count, cityG.Length];
                for (var i = 0; i < cityGC.Count; i++)
                {
                    var gcdata = cityGC[i].Obj.ToString().Split(',');
                    for (var j = 0; j < gcdata.Length; j++)
                    {
                            // Cells hold the split text as is, with no trimming or number parsing.
                            cityQuestGC[i, j] = gcdata[j];
                    }
                }
            }
        }
        catch
        {
            // Any exception raised directly in this method skips the remaining keys and shows the
            // popup; failures inside ParseQuestType are caught there instead.
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(true);
        }
    }


    /// <summary>
    /// Parses a section's Common list and then its Specific list with the parser picked by type; a
    /// type other than 1, 2 or 3 matches no case, so nothing is parsed.
    /// </summary>
    public void ParseQuestType(Dictionary<string, object> dictType, int type)
    {
        try
        {
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(false);
            var commonData = new List<object>();
            var specificData = new List<object>();
            // A missing Common key throws here, which also skips Specific; a JSON null value only
            // skips Common.
            if (dictType["Common"] != null)
            {
                // A Common value that is not a JSON array becomes null, and the chosen parser then
                // fails on Count inside its own try.
                commonData = dictType["Common"] as List<object>;
                switch (type)
                {
                    case 1:
                        ParseClearCommonQuests(commonData);
                        break;
                    case 2:
                        ParseCollectCommonQuests(commonData);
                        break;
                    case 3:
                        ParseServeCommonQuests(commonData);
                        break;
                }
            }

            // Specific still runs after a failed Common parse, because each parser catches its own
            // errors; the Specific parser hides the popup on entry, so a Common failure stops
            // being shown once Specific starts.
            if (dictType["Specific"] != null)
            {
                specificData = dictType["Specific"] as List<object>;
                switch (type)
                {
                    case 1:
                        ParseClearSpecificQuests(specificData);
                        break;
                    case 2:
                        ParseCollectSpecificQuests(specificData);
                        break;
                    case 3:
                        ParseServeSpecificQuests(specificData);
                        break;
                }
            }
        }
        catch
        {
            // Reached for a missing Common or Specific key or a section that is not an object, not
            // for errors inside the six parsers.
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(true);
        }
    }

    /// <summary>
    /// Rebuilds ClearCommon from the list, one Quest per entry, matching each key of an entry by
    /// name and ignoring keys it does not know.
    /// </summary>
    public void ParseClearCommonQuests(List<object> allTypeQuestData)
    {
        try
        {
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(false);
            // The previous array is discarded before any entry is read, so a failure part way
            // leaves a partly filled new array, not the old quests.
            ClearCommon = new Quest[allTypeQuestData.Count];
            var index = 0;
            foreach (var questData in allTypeQuestData)
            {
                // An entry that is not a JSON object becomes null here, and the inner foreach
                // throws into the catch.
                var quest = questData as Dictionary<string, object>;
                foreach (var levelData in quest)
                {
                    switch (levelData.Key)
                    {
                        // The four scalar cases create the Quest on first use, so whichever of
                        // them comes first in the entry allocates it and the rest reuse it.
                        case "quest_name":
                            if (ClearCommon[index] == null)
                            {
                                ClearCommon[index] = new Quest();
                            }
                            ClearCommon[index].name = levelData.Value.ToString();
                            break;
                        case "quest_id":
                            if (ClearCommon[index] == null)
                            {
                                ClearCommon[index] = new Quest();
                            }
                            // int.Parse reads the text of the JSON value; text that is not a whole
                            // number throws FormatException and ends the loop.
                            ClearCommon[index].id = int.Parse(levelData.Value.ToString());
                            break;
                        case "quest_description":
                            if (ClearCommon[index] == null)
                            {
                                ClearCommon[index] = new Quest();
                            }
                            ClearCommon[index].description = levelData.Value.ToString();
                            break;
                        case "quest_cheatValue":
                            if (ClearCommon[index] == null)
                            {
                                ClearCommon[index] = new Quest();
                            }
                            ClearCommon[index].cheatValue =
                                int.Parse(levelData.Value.ToString());
                            break;
                        // The array cases never create the Quest, so an entry must yield one of
                        // the scalar keys before quest_target, quest_gc, quest_pc or quest_pc1 in
                        // its enumeration; otherwise the slot is null and the assignment throws.
                        case "quest_target":
                            {
                                // For 10,20,30 the result is {10, 20, 30}; int.Parse accepts
                                // surrounding spaces, so 10, 20 also works, but an empty part from
                                // 10,,20 or a trailing comma throws FormatException.
                                var data = levelData.Value.ToString().Split(',');
                                ClearCommon[index].targetProgress = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    ClearCommon[index].targetProgress[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_gc":
                            {
                                // A bare number such as 5 has no comma and becomes the one-element
                                // array {5}.
                                var data = levelData.Value.ToString().Split(',');
                                ClearCommon[index].gc = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    ClearCommon[index].gc[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_pc":
                            {
                                var data = levelData.Value.ToString().Split(',');
                                ClearCommon[index].pc = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    ClearCommon[index].pc[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_pc1":
                            {
                                var data = levelData.Value.ToString().Split(',');
                                ClearCommon[index].pc1 = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    ClearCommon[index].pc1[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                    }
                }
                // index advances once per entry, so slot positions match list positions even when
                // an entry fills nothing.
                ++index;
            }
        }
        catch
        {
            // For a failure in the entry at index 2 of 5, slots 0 and 1 are complete, slot 2 may
            // be partly filled and slots 3 and 4 stay null.
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(true);
        }
    }

    /// <summary>
    /// Same steps as ParseClearCommonQuests, writing to ClearSpeciific from the Specific list of
    /// the Clear section.
    /// </summary>
    public void ParseClearSpecificQuests(List<object> allTypeQuestData)
    {
        try
        {
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(false);
            // An empty list gives an empty array and the loop body never runs.
            ClearSpeciific = new Quest[allTypeQuestData.Count];
            var index = 0;
            foreach (var questData in allTypeQuestData)
            {
                var quest = questData as Dictionary<string, object>;
                foreach (var levelData in quest)
                {
                    switch (levelData.Key)
                    {
                        case "quest_name":
                            if (ClearSpeciific[index] == null)
                            {
                                ClearSpeciific[index] = new Quest();
                            }
                            ClearSpeciific[index].name = levelData.Value.ToString();
                            break;
                        case "quest_id":
                            if (ClearSpeciific[index] == null)
                            {
                                ClearSpeciific[index] = new Quest();
                            }
                            // A value outside int range throws OverflowException, which ends the
                            // loop like any other parse error.
                            ClearSpeciific[index].id = int.Parse(levelData.Value.ToString());
                            break;
                        case "quest_description":
                            if (ClearSpeciific[index] == null)
                            {
                                ClearSpeciific[index] = new Quest();
                            }
                            // A JSON null description makes ToString throw a
                            // NullReferenceException, caught below.
                            ClearSpeciific[index].description = levelData.Value.ToString();
                            break;
                        case "quest_cheatValue":
                            if (ClearSpeciific[index] == null)
                            {
                                ClearSpeciific[index] = new Quest();
                            }
                            ClearSpeciific[index].cheatValue =
                                int.Parse(levelData.Value.ToString());
                            break;
                        case "quest_target":
                            {
                                // Split yields one more part than there are commas, and each
                                // occurrence allocates a new array, replacing any earlier one in
                                // that field.
                                var data = levelData.Value.ToString().Split(',');
                                ClearSpeciific[index].targetProgress = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    ClearSpeciific[index].targetProgress[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_gc": 
                            {
                                var data = levelData.Value.ToString().Split(',');
                                ClearSpeciific[index].gc = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    ClearSpeciific[index].gc[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_pc":
                            {
                                var data = levelData.Value.ToString().Split(',');
                                ClearSpeciific[index].pc = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    ClearSpeciific[index].pc[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_pc1": 
                            {
                                // quest_pc1 is parsed separately from quest_pc; an entry may carry
                                // either, both or neither, and a missing key leaves that field
                                // unassigned here.
                                var data = levelData.Value.ToString().Split(',');
                                ClearSpeciific[index].pc1 = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    ClearSpeciific[index].pc1[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                    }
                }
                // Slot order follows the list, not quest_id; nothing here sorts or indexes by id.
                ++index;
            }
        }
        catch
        {
            // The catch only flags the failure; ClearSpeciific keeps whatever slots were filled
            // before it.
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(true);
        }
    }

    /// <summary>
    /// The Collect counterpart of ParseClearCommonQuests, reached with type code 2 and the Common
    /// list of the Collect section.
    /// </summary>
    public void ParseCollectCommonQuests(List<object> allTypeQuestData)
    {
        try
        {
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(false);
            // Count is read before the assignment, so a null list throws here and CollectCommon
            // keeps its previous contents.
            CollectCommon = new Quest[allTypeQuestData.Count];
            var index = 0;
            foreach (var questData in allTypeQuestData)
            {
                // The entry at list position N fills CollectCommon[N].
                var quest = questData as Dictionary<string, object>;
                foreach (var levelData in quest)
                {
                    switch (levelData.Key)
                    {
                        case "quest_name":
                            if (CollectCommon[index] == null)
                            {
                                CollectCommon[index] = new Quest();
                            }
                            CollectCommon[index].name = levelData.Value.ToString();
                            break;
                        case "quest_id":
                            if (CollectCommon[index] == null)
                            {
                                CollectCommon[index] = new Quest();
                            }
                            CollectCommon[index].id = int.Parse(levelData.Value.ToString());
                            break;
                        case "quest_description":
                            if (CollectCommon[index] == null)
                            {
                                CollectCommon[index] = new Quest();
                            }
                            CollectCommon[index].description = levelData.Value.ToString();
                            break;
                        case "quest_cheatValue":
                            if (CollectCommon[index] == null)
                            {
                                CollectCommon[index] = new Quest();
                            }
                            // cheatValue goes through the same whole-number parse as quest_id.
                            CollectCommon[index].cheatValue =
                                int.Parse(levelData.Value.ToString());
                            break;
                        case "quest_target":
                            {
                                // A target of 3,5 gives targetProgress {3, 5}; the array length is
                                // whatever the text holds and is not checked against gc, pc or
                                // pc1.
                                var data = levelData.Value.ToString().Split(',');
                                CollectCommon[index].targetProgress = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    CollectCommon[index].targetProgress[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_gc": 
                            {
                                var data = levelData.Value.ToString().Split(',');
                                CollectCommon[index].gc = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    CollectCommon[index].gc[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_pc": 
                            {
                                var data = levelData.Value.ToString().Split(',');
                                CollectCommon[index].pc = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    CollectCommon[index].pc[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_pc1": 
                            {
                                var data = levelData.Value.ToString().Split(',');
                                CollectCommon[index].pc1 = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    CollectCommon[index].pc1[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                    }
                }
                // Incremented only after the inner loop, so every key of one entry lands in the
                // same slot.
                ++index;
            }
        }
        catch
        {
            // The popup stays visible only until the next parser hides it on entry.
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(true);
        }
    }

    /// <summary>
    /// Fills CollectSpecific from the Specific list of the Collect section, with the same key
    /// handling as the other five parsers.
    /// </summary>
    public void ParseCollectSpecificQuests(List<object> allTypeQuestData)
    {
        try
        {
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(false);
            // Sized once up front; index advances once per entry, so it never passes Count minus
            // one.
            CollectSpecific = new Quest[allTypeQuestData.Count];
            var index = 0;
            foreach (var questData in allTypeQuestData)
            {
                // The as cast gives null for a non-object entry, which the inner foreach then
                // fails on.
                var quest = questData as Dictionary<string, object>;
                foreach (var levelData in quest)
                {
                    switch (levelData.Key)
                    {
                        case "quest_name":
                            if (CollectSpecific[index] == null)
                            {
                                CollectSpecific[index] = new Quest();
                            }
                            CollectSpecific[index].name = levelData.Value.ToString();
                            break;
                        case "quest_id":
                            if (CollectSpecific[index] == null)
                            {
                                CollectSpecific[index] = new Quest();
                            }
                            // Duplicate quest_id values across entries are stored as they come;
                            // nothing here checks that ids are unique.
                            CollectSpecific[index].id = int.Parse(levelData.Value.ToString());
                            break;
                        case "quest_description":
                            if (CollectSpecific[index] == null)
                            {
                                CollectSpecific[index] = new Quest();
                            }
                            CollectSpecific[index].description = levelData.Value.ToString();
                            break;
                        case "quest_cheatValue":
                            if (CollectSpecific[index] == null)
                            {
                                CollectSpecific[index] = new Quest();
                            }
                            CollectSpecific[index].cheatValue =
                                int.Parse(levelData.Value.ToString());
                            break;
                        case "quest_target":
                            {
                                // quest_target relies on the Quest having been created by an
                                // earlier scalar key of this entry.
                                var data = levelData.Value.ToString().Split(',');
                                CollectSpecific[index].targetProgress = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    CollectSpecific[index].targetProgress[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_gc": 
                            {
                                var data = levelData.Value.ToString().Split(',');
                                CollectSpecific[index].gc = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    CollectSpecific[index].gc[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_pc":
                            {
                                var data = levelData.Value.ToString().Split(',');
                                CollectSpecific[index].pc = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    CollectSpecific[index].pc[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_pc1": 
                            {
                                var data = levelData.Value.ToString().Split(',');
                                CollectSpecific[index].pc1 = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    // Each part must parse on its own; for 1,x the second part
                                    // throws after pc1 is assigned, leaving pc1 as {1, 0}.
                                    CollectSpecific[index].pc1[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                    }
                }
                // Moves to the next slot whether or not this entry produced a Quest.
                ++index;
            }
        }
        catch
        {
            // Reached on the first failing key; parsing of CollectSpecific stops there.
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(true);
        }
    }

    /// <summary>
    /// Fills ServeCommon from the Common list of the Serve section, reached through type code 3.
    /// </summary>
    public void ParseServeCommonQuests(List<object> allTypeQuestData)
    {
        try
        {
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(false);
            // Replaces ServeCommon on every call, so two calls with different lists keep only the
            // second.
            ServeCommon = new Quest[allTypeQuestData.Count];
            var index = 0;
            foreach (var questData in allTypeQuestData)
            {
                var quest = questData as Dictionary<string, object>;
                foreach (var levelData in quest)
                {
                    // The string switch compares keys case-sensitively, so Quest_Name would fall
                    // through every case and be ignored.
                    switch (levelData.Key)
                    {
                        case "quest_name":
                            if (ServeCommon[index] == null)
                            {
                                ServeCommon[index] = new Quest();
                            }
                            ServeCommon[index].name = levelData.Value.ToString();
                            break;
                        case "quest_id":
                            if (ServeCommon[index] == null)
                            {
                                ServeCommon[index] = new Quest();
                            }
                            ServeCommon[index].id = int.Parse(levelData.Value.ToString());
                            break;
                        case "quest_description":
                            if (ServeCommon[index] == null)
                            {
                                ServeCommon[index] = new Quest();
                            }
                            ServeCommon[index].description = levelData.Value.ToString();
                            break;
                        case "quest_cheatValue":
                            if (ServeCommon[index] == null)
                            {
                                ServeCommon[index] = new Quest();
                            }
                            // Negative values such as -1 parse normally; only non-integer or
                            // out-of-range text fails.
                            ServeCommon[index].cheatValue =
                                int.Parse(levelData.Value.ToString());
                            break;
                        case "quest_target":
                            {
                                // A target of 100 gives {100}, and 10,20,30 gives an array of
                                // Length 3.
                                var data = levelData.Value.ToString().Split(',');
                                ServeCommon[index].targetProgress = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    ServeCommon[index].targetProgress[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_gc": 
                            {
                                var data = levelData.Value.ToString().Split(',');
                                ServeCommon[index].gc = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    // gc values parse exactly like targetProgress, and the two
                                    // arrays may differ in length.
                                    ServeCommon[index].gc[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_pc": 
                            {
                                var data = levelData.Value.ToString().Split(',');
                                ServeCommon[index].pc = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    ServeCommon[index].pc[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_pc1": 
                            {
                                var data = levelData.Value.ToString().Split(',');
                                ServeCommon[index].pc1 = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    ServeCommon[index].pc1[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                    }
                }
                // Keeps ServeCommon slots aligned with the list even for entries without any known
                // key.
                ++index;
            }
        }
        catch
        {
            // Entries before the failure remain in ServeCommon; the popup is raised for the whole
            // Serve Common list.
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(true);
        }
    }

    /// <summary>
    /// Fills ServeSpecific from the Specific list of the Serve section, the last of the six parsers
    /// ParseQuestType can call.
    /// </summary>
    public void ParseServeSpecificQuests(List<object> allTypeQuestData)
    {
        try
        {
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(false);
            // Slots stay null until an entry's first scalar key creates its Quest.
            ServeSpecific = new Quest[allTypeQuestData.Count];
            var index = 0;
            foreach (var questData in allTypeQuestData)
            {
                // A non-object entry gives null here and fails in the inner foreach.
                var quest = questData as Dictionary<string, object>;
                foreach (var levelData in quest)
                {
                    switch (levelData.Key)
                    {
                        case "quest_name":
                            if (ServeSpecific[index] == null)
                            {
                                ServeSpecific[index] = new Quest();
                            }
                            ServeSpecific[index].name = levelData.Value.ToString();
                            break;
                        case "quest_id":
                            if (ServeSpecific[index] == null)
                            {
                                ServeSpecific[index] = new Quest();
                            }
                            // Same int.Parse rule as the other id cases: whole-number text within
                            // int range only.
                            ServeSpecific[index].id = int.Parse(levelData.Value.ToString());
                            break;
                        case "quest_description":
                            if (ServeSpecific[index] == null)
                            {
                                ServeSpecific[index] = new Quest();
                            }
                            ServeSpecific[index].description = levelData.Value.ToString();
                            break;
                        case "quest_cheatValue":
                            if (ServeSpecific[index] == null)
                            {
                                ServeSpecific[index] = new Quest();
                            }
                            ServeSpecific[index].cheatValue =
                                int.Parse(levelData.Value.ToString());
                            break;
                        case "quest_target":
                            {
                                // Every comma-separated part becomes one element of
                                // targetProgress, in the order written.
                                var data = levelData.Value.ToString().Split(',');
                                ServeSpecific[index].targetProgress = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    ServeSpecific[index].targetProgress[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_gc": 
                            {
                                var data = levelData.Value.ToString().Split(',');
                                ServeSpecific[index].gc = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    // A gc value of an empty string splits into one empty part and
                                    // throws FormatException.
                                    ServeSpecific[index].gc[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_pc": 
                            {
                                var data = levelData.Value.ToString().Split(',');
                                ServeSpecific[index].pc = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    ServeSpecific[index].pc[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                        case "quest_pc1": 
                            {
                                var data = levelData.Value.ToString().Split(',');
                                ServeSpecific[index].pc1 = new int[data.Length];
                                for (var i = 0; i < data.Length; i++)
                                {
                                    // pc1 parses independently of pc, so either can be present
                                    // without the other.
                                    ServeSpecific[index].pc1[i] = int.Parse(data[i]);
                                }
                            }
                            break;
                    }
                }
                // Advances once per entry, matching slot positions to list positions.
                ++index;
            }
        }
        catch
        {
            // After this catch, control returns to ParseQuestType and then ParseQuestData, which
            // goes on to SpecificQuestReward.
            MenuSystem.instance.GetComponent<AchievementsState>().errorPopup.SetActive(true);
        }
    }
}
