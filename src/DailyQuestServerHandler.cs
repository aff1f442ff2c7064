/*
 * Loads the daily quest configuration and keeps quest progress on disk. DownloadDataFromServer
 * starts GetDataFromServer and the watchdog CheckConnectionLost. GetDataFromServer reads the
 * cached or bundled JSON when offline or when the versions match; otherwise it fetches the JSON
 * over HTTP and caches it. The watchdog restarts that fetch if the connection drops or the fetch
 * runs too long. Once DownloadData sets isDownloadCompleted, the text is parsed at most once into
 * four category lists and a HUD reward list. SaveDailyQuestData and ReadDailyQuestData write and
 * reload quests and preference values through a file whose path setPathForFiles must set first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Threading;
using System.Linq;
using System.IO;
using UnityEngine.Networking;
public class DailyQuestServerHandler : MonoBehaviour 
{
	private static DailyQuestServerHandler instance;
	public static DailyQuestServerHandler Instance
	{
		get
		{
			// The getter searches the scene only while the cached reference is null, and it still
			// returns null if no DailyQuestServerHandler exists.
			if(instance == null)
				instance = FindObjectOfType (typeof (DailyQuestServerHandler)) as DailyQuestServerHandler;
			return instance;
		}
	}
	/// <summary>
	/// Once-guard for initialiseQuestDatas; that method can clear it again under its own condition.
	/// </summary>
	private bool isDailyQuestInitilaised = false;

	/// <summary>
	/// Set by setPathForFiles: the first is the cached copy of the config JSON, the second is the
	/// versioned download URL.
	/// </summary>
	private string _strDailyQuestLocalPathLink = string.Empty;
	private string _strDailyQuestServerPathLink = string.Empty;
	private const string link_QuestServerFilePath = "";
	/// <summary>
	/// Embedded in the download URL as V_&lt;version&gt; and compared with the stored local
	/// version; a mismatch is what selects a download when online.
	/// </summary>
	public static string str_DailyQuestServerVersionNumber = "1";

	/// <summary>
	/// Stored in PlayerPrefs under DailyQuestDataVersion, defaulting to "1.0.0". Against the server
	/// default "1" the strings differ, so an online start downloads unless the stored value has
	/// been set to match.
	/// </summary>
	private string str_DailyQuestLocalVersionNumber
	{
		get
		{
			return PlayerPrefs.GetString ("DailyQuestDataVersion", "1.0.0");
		}
		set
		{
			PlayerPrefs.SetString ("DailyQuestDataVersion", value);
		}
	}
	/// <summary>
	/// Raw config JSON, filled by DownloadData and then deserialized afresh by every ParseData and
	/// parseHUDData call.
	/// </summary>
	private string _strDailyQuestJSONData = string.Empty;
	 
	/// <summary>
	/// Runs in Awake and again when the download starts, so a version number changed in between
	/// still reaches the URL. It also sets the static progress-file path used by the save, read and
	/// delete methods.
	/// </summary>
	private void setPathForFiles ()
	{
		_DailyQuestProgressSaveData = Application.persistentDataPath + "/dailyQuestData.txt";
		_strDailyQuestLocalPathLink = Application.persistentDataPath + "/dailyQuestServerData.txt";
		string _versionNumber = str_DailyQuestServerVersionNumber;
		Debug.LogError ("VERSION NO::" + _versionNumber);
		_strDailyQuestServerPathLink = "https://config.foodtruck.example/Food_Truck/Game+Config+Sheets/DailyQuest/V_" + _versionNumber + "/DailyQuestServerDataQA.txt";
	}
    /// <summary>
    /// Empty until setPathForFiles runs; static, so all instances share one progress file.
    /// </summary>
    public static string _DailyQuestProgressSaveData = string.Empty;
    /// <summary>
    /// isDownloadCompleted releases GetDataFromServer's wait and ends CheckConnectionLost.
    /// isDownloadingFromServer is set once an HTTP request starts and enables the watchdog checks.
    /// isNewFile marks text loaded from the bundled asset that still has to be written to the
    /// cache.
    /// </summary>
    private bool isDownloadCompleted = false;
	private bool isDownloadingFromServer = false;
	private bool isNewFile = false;
	/// <summary>
	/// Keeps parsing to at most once even when the watchdog has started several GetDataFromServer
	/// coroutines that all wait on the same completion flag.
	/// </summary>
	private bool isDailyQuestParsingCompleted = false;
	/// <summary>
	/// Counts watchdog loops during an HTTP download; reset whenever GetDataFromServer starts.
	/// </summary>
	private float _fServerDownloadTimer = 0;

    /// <summary>
    /// Templates by category, appended by ParseData under the keys Cook, Serve, CustomerMood and
    /// Activity. They are appended to, never cleared, which is why parsing is guarded to run once.
    /// </summary>
    [HideInInspector]
    public List<DailyQuestServerData> lis_CookTypeDatas = new List<DailyQuestServerData> ();

    [HideInInspector]
    public List<DailyQuestServerData> lis_ServeTypeDatas = new List<DailyQuestServerData> ();

    [HideInInspector]
    public List<DailyQuestServerData> lis_CustomerMoodTypeDatas = new  List<DailyQuestServerData>();

    [HideInInspector]
    public List<DailyQuestServerData> lis_ActivityTypeDatas = new List<DailyQuestServerData> ();

    /// <summary>
    /// Entries from the Common array, followed by the extra copy that SetTimerRewardValue appends.
    /// </summary>
    [HideInInspector]
    public List<DailyQuestHUDUIHandler> _dailyQuestHudServerData = new List<DailyQuestHUDUIHandler> ();

    /// <summary>
    /// Replaced by ReadDailyQuestData with the list deserialized from the progress file.
    /// </summary>
    [HideInInspector]
    public List<DailyQuest> _quest = new List<DailyQuest> ();

    /// <summary>
    /// Saved preference entries keyed by preference name, refilled on each successful read.
    /// </summary>
    [HideInInspector]
    public Dictionary<string,DailyQuestPlayerPrefData> _questdic = new Dictionary<string,DailyQuestPlayerPrefData>();

	/// <summary>
	/// Once-guard for DownloadDataFromServer; Awake resets it.
	/// </summary>
	bool isDownloadStarted = false;
	/// <summary>
	/// Chooses the source, waits for DownloadData to finish, then caches and parses. Offline, the
	/// local cache or bundled file is read. Online, the server URL is used only when the versions
	/// differ; otherwise the cache is read.
	/// </summary>
	IEnumerator GetDataFromServer ()
	{
		{
			// Resetting these lets a watchdog restart begin a fresh timeout count, and stops the
			// watchdog counting until a new request starts.
			isDownloadingFromServer = false;
			_fServerDownloadTimer = 0;
			MenuSystem.CheckInternetConnectionInSeperateThread ();
			// A realtime pause between starting the threaded connection check and reading its
			// flag.
			yield return new WaitForSecondsRealtime (0.1f);
			if (!MenuSystem.isInternetAvaliable || !MenuSystem.CheckInternetConnection ()) 
			{
				StartCoroutine (DownloadData (_strDailyQuestLocalPathLink));
			}
			else
			{
				try 
				{
					StartCoroutine (DownloadData (str_DailyQuestServerVersionNumber != str_DailyQuestLocalVersionNumber ? _strDailyQuestServerPathLink : _strDailyQuestLocalPathLink));
				} 
				catch (System.Exception ex) 
				{
					Debug.LogError ("ERROR Downloading::" + ex.Message.ToString ());
				}
			}
		}

		// Several instances can reach this point after watchdog restarts; only the first to pass
		// sets the parse flag, and the rest stop here.
		yield return new WaitUntil (() => isDownloadCompleted == true);
		if(isDailyQuestParsingCompleted)
		{
			yield break;
		}
		isDailyQuestParsingCompleted = true;
		// Set when the local path fell back to the bundled asset, so that text becomes the cache
		// for later starts.
		if(isNewFile)
		{
			File.WriteAllText (_strDailyQuestLocalPathLink,_strDailyQuestJSONData);
			isNewFile = false;
		}
		Debug.LogError ("PARSE ");
		ParseDailyQuestData ();

	}
	/// <summary>
	/// Loops about every two seconds of scaled time until the download completes. While an HTTP
	/// request is running, it restarts GetDataFromServer if the connection is reported lost, and
	/// that restart reads the local copy when offline. It also restarts once the counter passes
	/// 100, roughly 200 seconds. The restart resets the counter, so each timeout causes one retry.
	/// </summary>
	public IEnumerator CheckConnectionLost()
	{
		while(!isDownloadCompleted)
		{
			MenuSystem.CheckInternetConnectionInSeperateThread ();
			yield return new WaitForSeconds (1);
			if(!MenuSystem.isInternetAvaliable && !isDownloadCompleted && isDownloadingFromServer)
			{
				yield return new WaitForSecondsRealtime (0.1f);
				StartCoroutine (GetDataFromServer());
			}
			if(!isDownloadCompleted && isDownloadingFromServer)
			{
				_fServerDownloadTimer ++;
				if(_fServerDownloadTimer > 100)
				{
					yield return new WaitForSecondsRealtime (0.1f);
					StartCoroutine (GetDataFromServer());
				}
			}
			yield return new WaitForSeconds (1);
		}
		yield return null;
	}
	/// <summary>
	/// Loads the config text into _strDailyQuestJSONData and sets isDownloadCompleted. The local
	/// path reads the cache file and falls back to the bundled DailyQuestServerData asset. The
	/// server path runs only while the versions still differ; otherwise it returns without setting
	/// the completion flag.
	/// </summary>
	IEnumerator DownloadData (string filename)
	{
		if(filename == _strDailyQuestLocalPathLink)
		{
			
			if(File.Exists (filename))
			{
				_strDailyQuestJSONData = File.ReadAllText (_strDailyQuestLocalPathLink );
			}
			else
			{
				_strDailyQuestJSONData = Resources.Load <TextAsset> ("DailyQuestServerData").ToString ();
				// Marks the bundled text so that GetDataFromServer writes it to the cache path
				// after completion.
				isNewFile = true;
			}
			isDownloadCompleted = true;
		}
		else 
		{
			if(filename == _strDailyQuestServerPathLink && str_DailyQuestServerVersionNumber != str_DailyQuestLocalVersionNumber)
			{
				// WWW is polled until done; any error string counts as failure and leaves the
				// cache untouched.
				WWW _www = new WWW (_strDailyQuestServerPathLink);
				isDownloadingFromServer = true;
				yield return new WaitUntil (()=>_www.isDone);
				isNewFile = string.IsNullOrEmpty (_www.error);
				if(isNewFile)
				{
					_strDailyQuestJSONData = _www.text;
					// On success the download is cached at once, so later offline or same-version
					// starts read it.
					File.WriteAllText (_strDailyQuestLocalPathLink,_strDailyQuestJSONData);
					isNewFile = false;
				}
				// Rereads the cached file, so the parsed text is exactly what was cached. With
				// neither a download nor a cached file, the bundled copy is parsed.
				if(File.Exists (_strDailyQuestLocalPathLink))
				{
					_strDailyQuestJSONData = File.ReadAllText (_strDailyQuestLocalPathLink );
				}
				else if(string.IsNullOrEmpty (_strDailyQuestJSONData))
				{
					_strDailyQuestJSONData = Resources.Load <TextAsset> ("DailyQuestServerData").ToString ();
				}
                yield return new WaitUntil (()=>!isNewFile);
				isDownloadCompleted = true;
			
			}
			
		}
		yield return null;

	}
	/// <summary>
	/// Each category parse deserializes the JSON separately. A missing key skips only that
	/// category, and the HUD rewards are read last.
	/// </summary>
	private void ParseDailyQuestData ()
	{
		ParseData ("Cook");
		ParseData ("Serve");
		ParseData ("CustomerMood");
		ParseData ("Activity");
		parseHUDData ();
	}
	/// <summary>
	/// Builds one DailyQuestHUDUIHandler per object in the Common array from its coinreward,
	/// gemreward and rewardType fields, ignoring other keys. Reward numbers go through int.Parse,
	/// so a non-integer value throws. Without a Common key, the method returns before
	/// SetTimerRewardValue.
	/// </summary>
	private void parseHUDData ()
	{
		System.Collections.Generic.List<object> trackingList = new List<object> ();
		System.Collections.Generic.Dictionary<string, object> _dic = MiniJSON.Json.Deserialize (_strDailyQuestJSONData) as System.Collections.Generic.Dictionary<string, object>;
		if (!_dic.ContainsKey ("Common"))
		{
			return;
		}
		trackingList = _dic ["Common"] as System.Collections.Generic.List<object>;
		if (trackingList != null)
		{
			foreach (object _entry in trackingList)
			{
				System.Collections.Generic.Dictionary<string, object> item = _entry as System.Collections.Generic.Dictionary<string, object>;
				DailyQuestHUDUIHandler _hudData = new DailyQuestHUDUIHandler ();
				foreach (System.Collections.Generic.KeyValuePair<string, object> data in item)
				{
					switch (data.Key)
					{
						case "coinreward":
						_hudData.iCoinReward = int.Parse (data.Value.ToString ());
						break;
						case "gemreward":
						_hudData.iGemReward = int.Parse (data.Value.ToString ());
						break;
						case "rewardType":
						_hudData.strRewardType = data.Value.ToString ();
						break;
					}
				}
				_dailyQuestHudServerData.Add (_hudData);
			}
		}
		SetTimerRewardValue ();
	}
	/// <summary>
	/// Appends a copy of the last Common entry's rewards, then multiplies that last entry by the
	/// number in the third slash-separated part of its rewardType, with x removed. For example,
	/// with a third part of "3x" and 50 coins, the last entry becomes 150 coins while the appended
	/// copy keeps 50. Fewer than three parts or a non-integer makes this throw.
	/// </summary>
	private void SetTimerRewardValue ()
	{
		DailyQuestHUDUIHandler _lastReward = _dailyQuestHudServerData [_dailyQuestHudServerData.Count - 1];
		DailyQuestHUDUIHandler _timerReward = new DailyQuestHUDUIHandler ();
		_timerReward.iCoinReward = _lastReward.iCoinReward;
		_timerReward.iGemReward = _lastReward.iGemReward;
		_dailyQuestHudServerData.Add (_timerReward);
		int _multiplier = int.Parse (_lastReward.strRewardType.Split ('/') [2].Replace ("x", string.Empty));
		_lastReward.iCoinReward *= _multiplier;
		_lastReward.iGemReward *= _multiplier;
	}
    /// <summary>
    /// When true, ReadDailyQuestData skips the progress file and simply returns.
    /// </summary>
    [HideInInspector]
    public bool isDataLoadedFromPB = false;
    /// <summary>
    /// Keeps a reference to the caller's list rather than a copy, so edits made during the
    /// one-second realtime wait are included in the save. The snapshot goes to PBManager and is
    /// then written to the progress file on a new background thread.
    /// </summary>
    public IEnumerator SaveDailyQuestData(List<DailyQuest> _quest)
    {
        _questList = null;
        _questList = _quest;
        yield return new WaitForSecondsRealtime(1);
        SaveDataOnPBManager();
        // _saveData is serialized here; the thread only writes the text, one write at a time.
        string _json = JsonUtility.ToJson(_saveData);
        Thread _thread = new Thread(() => SaveDataOnDataPath(_json));
        _thread.Start ();
    }
    /// <summary>
    /// Clears the download flags and deletes the progress file. The cached config file, the parsed
    /// lists, isDownloadStarted and the parse flag keep their state.
    /// </summary>
    public void DeleteDatasOnResetGame ()
    {
        isDownloadingFromServer = false;
        isDownloadCompleted = false;
        isNewFile = false;
        if (System.IO.File.Exists(_DailyQuestProgressSaveData))
        {
            System.IO.File.Delete(_DailyQuestProgressSaveData);
        }
    }
    /// <summary>
    /// The list last passed to SaveDailyQuestData; the save object references it directly.
    /// </summary>
    private List<DailyQuest> _questList = new List<DailyQuest>();
    /// <summary>
    /// Loads the progress file, replaces _quest and _questdic, and writes each saved entry back
    /// into PlayerPrefs according to its type. Returns true on every path, including when the file
    /// is missing or reading throws.
    /// </summary>
    public bool ReadDailyQuestData()
    {
        try
        {
            
            if (System.IO.File.Exists(_DailyQuestProgressSaveData) && !isDataLoadedFromPB)
            {
                _quest.Clear();
                _questdic.Clear();
                var loadData = System.IO.File.ReadAllText(_DailyQuestProgressSaveData);
                DailyQuestPBSaveData _loadData = UnityEngine.JsonUtility.FromJson<DailyQuestPBSaveData>(loadData);
                _quest = _loadData.m_Quest;
                for (int i = 0; i < _quest.Count; i++)
                {
                    Debug.LogError("DATA RETERIVED :" + UnityEngine.JsonUtility.ToJson(_quest[i]));
                }
                // mKeys and mValues are matched by index, since SaveDataOnPBManager adds them in
                // pairs. A repeated key makes Dictionary.Add throw; the catch logs it, leaving
                // earlier keys restored and later ones not.
                for(int i =0;i < _loadData.mKeys.Count;i++)
                {
                    DailyQuestPlayerPrefData data = _loadData.mValues[i];
                    string key = _loadData.mKeys[i];
                    _questdic.Add (_loadData.mKeys [i],_loadData.mValues[i]);
                    switch (data.mType)
                    {
                        case e_DailyQuest_PlayerPrefType.intVal:
                        // int.Parse throws on non-integer text, which also ends the loop through
                        // the catch.
                        PlayerPrefs.SetInt (key, int.Parse (data.str_SavedValue));
                        break;
                        case e_DailyQuest_PlayerPrefType.StringVal:
                        PlayerPrefs.SetString (key, data.str_SavedValue);
                        break;
                        case e_DailyQuest_PlayerPrefType.BoolVal:
                        // Only the exact text "True", as bool.ToString produces it, restores true;
                        // any other string gives false.
                        bool _val = false;
                        if (data.str_SavedValue == "True")
                        {
                            _val = true;
                        }
                        PlayerPrefsX.SetBool (key, _val);
                        break;
                    }
                }
                return true;
            }
            else if (isDataLoadedFromPB)
            {
                return true;
            }
        }
        catch (System.Exception _exe)
        {
            Debug.LogError("READING QUEST DATA FAILED :" + _exe.Message);
        }
        return true;
    }
    private DailyQuestPBSaveData _saveData;
    /// <summary>
    /// A static lock, so writes from overlapping save threads never run at the same time; each
    /// write catches and logs its own failure.
    /// </summary>
    private static readonly object _saveFileLock = new object();

    private void SaveDataOnDataPath(string _json)
    {
        try
        {
            lock (_saveFileLock)
            {
                System.IO.File.WriteAllText(_DailyQuestProgressSaveData, _json);
            }
        }
        catch (System.Exception _exe)
        {
            Debug.LogError("WRITING QUEST DATA FAILED :" + _exe.Message);
        }
    }
    /// <summary>
    /// Builds a fresh save object each time, so mKeys and mValues start empty and cannot accumulate
    /// across saves. Quests and preference entries are taken by reference from _questList and
    /// DailyQuestManager.
    /// </summary>
    private void SaveDataOnPBManager()
    {
        if (_saveData != null)
        {
            _saveData = null;
        }
        _saveData = new DailyQuestPBSaveData();
        _saveData.m_Quest = _questList;
        // Keys and values are added in the same iteration, so index i in both lists belongs to one
        // entry.
        foreach (string key in DailyQuestManager.Instance._playerPrefValues.Keys)
        {
            DailyQuestPlayerPrefData data = DailyQuestManager.Instance._playerPrefValues[key];
            _saveData.mKeys.Add(key);
            _saveData.mValues.Add(data);
        }

        Miveria.PBManager.instance.SaveDailyQuestData(_saveData);
    }

    /// <summary>
    /// Starts the DailyQuestManager deserialization coroutine once. The guard is cleared first when
    /// isDailyQuestEnabled is 0 and the first entry of Global.latestLevelUnlocked is at least 7,
    /// which lets such calls start it again.
    /// </summary>
    public void initialiseQuestDatas()
    {
        if (isDailyQuestInitilaised && DailyQuestManager.isDailyQuestEnabled == 0 && Global.latestLevelUnlocked[0] >= 7)
        {
            isDailyQuestInitilaised = false;
        }
        if (isDailyQuestInitilaised)
        {
            return;
        }
        isDailyQuestInitilaised = true;
        StartCoroutine(DailyQuestManager.Instance.DeserlizeDailyQuestDataFromPlayerpref());
    }
    /// <summary>
    /// Turns each object under the given category key into a DailyQuestServerData and appends it to
    /// that category's list. Per entry, targetcount and each reward key are slash-separated integer
    /// lists, so "5/10/20" becomes [5, 10, 20]. A rewardtype of "Coins" sets a coin reward, and
    /// targettype goes to SetServerActivityType.
    /// </summary>
    void ParseData (string _parseString)
	{
		
		System.Collections.Generic.List<object> trackingList = new List<object> ();//JSON data serializing
		System.Collections.Generic.Dictionary<string, object> _dic = MiniJSON.Json.Deserialize (_strDailyQuestJSONData) as System.Collections.Generic.Dictionary<string, object>;
		if (_dic == null || !(_dic.ContainsKey (_parseString)))
		{
			Debug.LogError ("Key Not found:" + _parseString);
			return;
		}
		trackingList = _dic [_parseString] as System.Collections.Generic.List<object>;
		// Counts entries from 1 and builds the description key.
		int _index = 1;
		if (trackingList != null) 
		{
			for (int i = 0; i < trackingList.Count; i++) 
			{
				
				System.Collections.Generic.Dictionary<string, object> item = trackingList [i] as System.Collections.Generic.Dictionary<string, object>;
                DailyQuestServerData _data = new DailyQuestServerData();

                foreach (System.Collections.Generic.KeyValuePair<string, object> data in item) 
				{
						
					switch (data.Key) 
					{
                        case "title":
                            if(_parseString == "Cook")
                            {
                                _data.str_Title = "questType1Title1";
                            }
                            else if(_parseString == "Serve")
                            {
                                _data.str_Title = "questType2Title1";
                            }
                            else if(_parseString == "CustomerMood")
                            {
                                _data.str_Title = "questType3Title1";
                            }
                            else if(_parseString == "Activity")
                            {
                                _data.str_Title = "questType4Title1";
                            }
                            break;
                        case "description":
                            if (_parseString == "Cook")
                            {
                                _data.str_Description = "questType1Desc"+ _index;
                            }
                            else if (_parseString == "Serve")
                            {
                                _data.str_Description = "questType2Desc"+ _index;
                            }
                            else if (_parseString == "CustomerMood")
                            {
                                _data.str_Description = "questType3Desc"+ _index;
                            }
                            else if (_parseString == "Activity")
                            {
                                _data.str_Description = "questType4Desc"+ _index;
                                if(_index >= 5)
                                {
                                    _data.str_Description = "questType4Desc" + (_index +1);
                                }
                            }
                            break;
                        case "targetcount":
                         // int.Parse throws on any non-integer part, and nothing in this method
                         // catches it.
                         _data.arr_iTargetCount = data.Value.ToString ().Split ('/').Select (int.Parse).ToArray ();
                        break;
                        case "pastastreet":
						case "pizzastreet":
						case "texmex":
						case "baker":
						case "sandwich":
						case "oriental":
						case "bbq":
						case "breakfast":
						case "waffle":
						case "icecream":
						case "bubbletea":
						case "fishandchips":
						case "bratwurst":
						case "tapas":
                        case "spacestreet":
                            // Each such key present adds its own reward array, so the list length
                            // equals the number of these keys in the entry.
                            int[] _rewards = data.Value.ToString()
                            .Split('/')
                            .Select
                             (int.Parse).ToArray();
                            _data.arr_iRewardValues.Add(_rewards);
                            break;
                        case "rewardtype":
						// Exact match only; any other value, including a different case, means a
						// non-coin reward.
						_data.isCoinReward = data.Value.ToString () == "Coins"?true:false;
						break;
						case "targettype":
                        SetServerActivityType(_data,data.Value.ToString ());
						break;
					}
				}
                // These assignments overwrite anything the switch set, so every entry gets its
                // category's title key and an index-based description key, whether or not the JSON
                // has those fields.
                if (_parseString == "Cook")
                {
                    _data.str_Title = "questType1Title1";
                }
                else if (_parseString == "Serve")
                {
                    _data.str_Title = "questType2Title1";
                }
                else if (_parseString == "CustomerMood")
                {
                    _data.str_Title = "questType3Title1";
                }
                else if (_parseString == "Activity")
                {
                    _data.str_Title = "questType4Title1";
                }
                if (_parseString == "Cook")
                {
                    _data.str_Description = "questType1Desc" + _index;
                }
                else if (_parseString == "Serve")
                {
                    _data.str_Description = "questType2Desc" + _index;
                }
                else if (_parseString == "CustomerMood")
                {
                    _data.str_Description = "questType3Desc" + _index;
                }
                else if (_parseString == "Activity")
                {
                    _data.str_Description = "questType4Desc" + _index;
                    // Activity keys skip 5: entries 1 to 4 use Desc1 to Desc4, entry 5 uses Desc6,
                    // and entry 6 uses Desc7.
                    if (_index >= 5)
                    {
                        _data.str_Description = "questType4Desc" + (_index + 1);
                    }
                }
                // One increment per entry, whether or not a "description" key is present.
                _index++;

                // The category name also sets mQuestType; an unmatched name adds the entry to no
                // list.
                if (_parseString == "Cook") 
				{
					_data.mQuestType = e_Quest_Type.Cook;
					lis_CookTypeDatas.Add(_data);
				}
				else if (_parseString == "Serve") 
				{
					_data.mQuestType = e_Quest_Type.Serve;
					lis_ServeTypeDatas.Add(_data);
				}
				else if (_parseString == "CustomerMood") 
				{
					_data.mQuestType = e_Quest_Type.CustomerMood;
					lis_CustomerMoodTypeDatas.Add(_data);
				}
				else if (_parseString == "Activity") 
				{
					_data.mQuestType = e_Quest_Type.Activity;
					lis_ActivityTypeDatas.Add(_data);
				}
			}
		}

	}
	/// <summary>
	/// Decodes targettype by its number of slash parts. One part maps a code to mActivityType, such
	/// as "serve" to Serve. With two parts, "m/s" or "a/s" give the with-sides type, while
	/// "x/happy" or "x/angry" set the mood type plus mCustomerMoodActivityType from m, a, b or d.
	/// With three parts, "m/s/happy" gives HappyCustomers_withOtherActivity with MainDishWithSides.
	/// Unknown codes or more parts leave the fields unchanged.
	/// </summary>
	private void SetServerActivityType (DailyQuestServerData quest,string _val)
	{

		string[] _stringSpilt = _val.Split('/');

		switch (_stringSpilt.Length)
		{
			case 1:
			switch (_stringSpilt[0])
			{
				case "m":
				quest.mActivityType = e_Quest_Activity_Type.MainDish;
				break;
				case "a":
				quest.mActivityType = e_Quest_Activity_Type.Appetizer;
				break;
				case "b":
				quest.mActivityType = e_Quest_Activity_Type.Beverages;
				break;
				case "d":
				quest.mActivityType = e_Quest_Activity_Type.Merchandise;
				break;
				case "si":
				quest.mActivityType = e_Quest_Activity_Type.specialItems;
				break;
				case "specificlevel":
				quest.mActivityType = e_Quest_Activity_Type.SpecificLevelComplete;
				break;
				case "serve":
				quest.mActivityType = e_Quest_Activity_Type.Serve;
				break;
				case "coinscollect":
				quest.mActivityType = e_Quest_Activity_Type.CoinsCollect;
				break;
				case "burnitems":
				quest.mActivityType = e_Quest_Activity_Type.BurnItems;
				break;
				case "completelevelglobal":
				quest.mActivityType = e_Quest_Activity_Type.CompleteLevelGlobal;
				break;
				case "tipscollect":
				quest.mActivityType = e_Quest_Activity_Type.TipsCollect;
				break;
                    case "continuouslevelcomplete":
                        quest.mActivityType = e_Quest_Activity_Type.ContinuousLevelComplete;
                        break;
                        case "customertips":
                        quest.mActivityType = e_Quest_Activity_Type.TipsFromCustomers;
                        break;
                        case "levelwithoutlosingcustomer":
                        quest.mActivityType = e_Quest_Activity_Type.LevelCompleteWithoutLosingCustomers;
                        break;
			}
			break;
			case 2:
			if (_stringSpilt[1] == "s") 
			{
				if (_stringSpilt[0] == "m") 
				{
					quest.mActivityType = e_Quest_Activity_Type.MainDishWithSides;
				} 
				else if (_stringSpilt [0] == "a") 
				{
					quest.mActivityType = e_Quest_Activity_Type.AppetizerWithSides;
				} 
			}
			else if (_stringSpilt [1] == "happy" || _stringSpilt [1] == "angry") 
			{
				if (_stringSpilt [1] == "happy") 
				{
					quest.mActivityType = e_Quest_Activity_Type.HappyCustomers_withOtherActivity;
				} 
				else if (_stringSpilt [1] == "angry") 
				{
					quest.mActivityType = e_Quest_Activity_Type.AngryCustomers_withOtherActivity;
				}
				switch (_stringSpilt [0]) 
				{
				case "m":
					quest.mCustomerMoodActivityType = e_Quest_Activity_Type.MainDish;
					break;
				case "a":
					quest.mCustomerMoodActivityType = e_Quest_Activity_Type.Appetizer;
					break;
				case "b":
					quest.mCustomerMoodActivityType = e_Quest_Activity_Type.Beverages;
					break;
				case "d":
					quest.mCustomerMoodActivityType = e_Quest_Activity_Type.Merchandise;
					break;
				}

			}
			break;
			case 3:
			if (_stringSpilt [2] == "happy") 
			{
				quest.mActivityType = e_Quest_Activity_Type. HappyCustomers_withOtherActivity;
			}
			else if (_stringSpilt [2] == "angry") 
			{
				quest.mActivityType = e_Quest_Activity_Type. AngryCustomers_withOtherActivity;
			}
			if (_stringSpilt [1] == "s") 
			{
				if (_stringSpilt [0] == "m") 
				{
					quest.mCustomerMoodActivityType = e_Quest_Activity_Type. MainDishWithSides;
				}
				else if (_stringSpilt [0] == "a") 
				{
					quest.mCustomerMoodActivityType = e_Quest_Activity_Type. AppetizerWithSides;
				} 
			}
			break;
		}
	}
	void Start () 
	{
		// Keeps the object across scene loads, so a scene change does not stop its running
		// download coroutines.
		DontDestroyOnLoad (gameObject);
	}
	/// <summary>
	/// Guarded to run once; sets the paths and starts the download and its watchdog.
	/// </summary>
	public void DownloadDataFromServer ()
	{
		if (isDownloadStarted) 
		{
			return;
		}
		isDownloadStarted = true;
		setPathForFiles ();
		StartCoroutine (GetDataFromServer ());
		StartCoroutine (CheckConnectionLost ());
		Debug.LogError ("QUEST PARSING");
	}
	void Awake ()
	{
		// Sets the paths at load, so the static progress-file path is filled before other scripts'
		// Start methods call save or read.
		isDownloadStarted = false;
		setPathForFiles ();
	}
}
