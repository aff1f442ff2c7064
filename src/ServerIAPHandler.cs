#pragma warning disable 0219

using System;
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using System.Linq;
using System.Text;
using UnityEngine.Purchasing.Security;

using SimpleJSON;
using ArabicSupport;

#if (UNITY_IOS)
using UnityEngine.iOS;
#endif
using UnityEngine.Events;
public class ServerIAPHandler : MonoBehaviour
{
    public static ServerIAPHandler Instance;
    #region Fields

    public ServerControlPurchaser Purchaser;
    public Action<JSONNode, List<Sprite>> GetData;
    public Action<JSONNode, PurchaseEventArgs, PurchasedProduct> PurchaseComplete;
    public Action SceneLoaded;
    public Action SceneUnloaded;

    private string localPath = string.Empty;
    public static List<Sprite> AssetBundleSprites = new List<Sprite>();
    private byte[] AssetBundleData;
    public static string serverControlFileLiveVersion = "-1";

    private string serverControlFileLocalVersion
    {
        get { return PlayerPrefs.GetString("ServerControlVersion", "1.0.0"); }
        set { PlayerPrefs.SetString("ServerControlVersion", value); PlayerPrefs.Save(); }
    }

    private string serverControlDataLocalPath;
    private string serverControlDataLivePath;

    private string serverControlAssetBundleLocalPath;
    private string serverControlAssetBundleLivePath;

    private string serverControlLocalizationLocalPath;
    private string serverControlLocalizationLivePath;
    private string serverControlLocalizationData;

    public string serverControlJSONData { get; set; }
    public string serverControlLocalizedJSON { get; set; }
    public string serverControlFullJSON { get; set; }
    public bool isDownloadDone = false;
    private bool isNewFile = false;

    //Coroutine
    public IEnumerator coroutine;
    public float downloadTimer;
    public Dictionary<string, float> originalPriceInUsd;
    public bool isDownloadingFromServer = false;
    public static int downloadProgress1 = 0;
    public static int downloadProgress2 = 0;
    public static int downloadProgress3 = 0;
    #endregion

    #region MonoBehaviour Funcitons

    private void Awake()
    {
        DontDestroyOnLoad (this);

        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        serverControlDataLocalPath = Application.persistentDataPath + "/ServerControlData.txt";

        serverControlAssetBundleLocalPath = Application.persistentDataPath + "/servercontrolassetbundle";

        serverControlLocalizationLocalPath = Application.persistentDataPath + "/ServerControlLocalizedData.txt";

        setDownloadPath();

    }

    void setDownloadPath()
    {
        string versionNum = serverControlFileLiveVersion;

        serverControlDataLivePath = "https://downloads.example/Food_Truck/Game+Config+Sheets/IAP/Android_" + versionNum + "/ServerIAPConfigLive.txt";

        serverControlAssetBundleLivePath = "https://downloads.example/Food_Truck/Game+Config+Sheets/IAPAssets/Android_" + versionNum + "/servercontrolassetbundleLive";

        serverControlLocalizationLivePath = "https://downloads.example/Food_Truck/Game+Config+Sheets/Localisation/V" + versionNum + "/ServerControlLocalizedDataLive.txt";

    }


    private void Start()
    {
        Debug.LogError ("SERVER IAP--");
        if (!isDownloadDone)
        {
            StartCoroutine (StartProcess ());
            StartCoroutine (CheckConnectionLost ());
        }
    }


    public IEnumerator CheckConnectionLost()
    {
        while (!isDownloadDone)
        {
            if (!MenuSystem.CheckInternetConnection () && !isDownloadDone && isDownloadingFromServer && !localPath.Equals (serverControlDataLocalPath))
            {
                StopCoroutine (coroutine);
                coroutine = null;


                if (coroutine == null)
                {
                    coroutine = DownloadData (serverControlDataLocalPath);
                    localPath = serverControlDataLocalPath;
                    StartCoroutine (coroutine);
                    Debug.LogError ("On Starrt");
                }
            }

            if (isDownloadingFromServer)
            {
                downloadTimer++;
                if (downloadTimer > 100)
                {
                    downloadTimer = 0;
                    StopCoroutine (coroutine);
                    coroutine = null;


                    if (coroutine == null)
                    {
                        coroutine = DownloadData (serverControlDataLocalPath);
                        localPath = serverControlDataLocalPath;
                        StartCoroutine (coroutine);
                        Debug.LogError ("On Starrt");
                    }
                }
            }

            yield return new WaitForSeconds (1f);
        }
    }
    public void StartProcessRef()
    {
        StartCoroutine (StartProcess ());
    }

    IEnumerator StartProcess()
    {
        JSONNode m_node;

        string path = string.Empty;
        // Download Data from server
        if (serverControlFileLocalVersion != serverControlFileLiveVersion && serverControlFileLiveVersion != "-1")
        {
            // New Asset Bundle and new Text File is available for download
            if(MenuSystem.CheckInternetConnection()) {
                Debug.LogError("DOWNLOAD ---");
                isDownloadDone = false;
                setDownloadPath();
                path = serverControlDataLivePath;
            } 
            else {
                path = serverControlDataLocalPath;
            } 
        }
        else
        {      
            path = serverControlDataLocalPath;
        }

      

       
        if (coroutine == null)
        {
            try
            {
                Debug.LogError("Download Data::" + path);
                coroutine = DownloadData(path);
                StopCoroutine(coroutine);
                StartCoroutine(coroutine);
            }
            catch (Exception error)
            {
                Debug.LogError(error.Message);

                path = serverControlDataLocalPath;
                coroutine = DownloadData(path);
                StopCoroutine(coroutine);
                StartCoroutine(coroutine);
            }
        }

   

        yield return new WaitUntil(() => isDownloadDone);
        isDownloadingFromServer = false;
        try
        {
            serverControlFullJSON = serverControlJSONData;
            m_node = JSON.Parse(serverControlJSONData);
            if (Global.noOfPurchasesDone == 0)
            {
                m_node = m_node["NonPayer"];
            }
            else {
                m_node = m_node["Payer"];
            }
            serverControlJSONData = m_node.ToString(3);
        }
        catch
        {
            serverControlFileLocalVersion = "0";
            Debug.LogError("**** IN Error After loading and staring loading again :(");
            StartCoroutine(DownloadData(serverControlDataLocalPath));
            m_node = JSON.Parse(serverControlJSONData);
        }
        originalPriceInUsd = new Dictionary<string, float>();

        if (m_node["iapMSData"] != null && m_node["miniStoreTitle"] != null && m_node["iapCoinsData"] != null && m_node["iapGemsData"] != null && m_node["iapSlotTextData"] != null)
        {
            for (int i = 0; i < 4; i++)
            {
                string item = "iapMSData";
                if (i == 0)
                {
                    item = "iapMSData";
                }
                else if (i == 1)
                {
                    item = "iapCoinsData";
                }
                else if (i == 2)
                {
                    item = "iapGemsData";
                }
                else if (i == 3)
                {
                    item = "offerData";
                }

                for (int j = 0; j < m_node[item].AsArray.Count; j++)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(m_node[item][j]["usdPrice"].Value))
                        {
                            Debug.LogWarning("==> " + m_node[item][j]["skuName"].Value + ":\t" + float.Parse(m_node[item][j]["usdPrice"].Value));
                            if (!originalPriceInUsd.ContainsKey( m_node[item][j]["skuName"].Value))
                            {
                                originalPriceInUsd.Add(m_node[item][j]["skuName"].Value, float.Parse(m_node[item][j]["usdPrice"].Value));
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("Error while getting usd pricing  : " + e);
                    }
                }
            }
        }



        if (!isNewFile)
        {
            LocalizeData();
            Purchaser = new ServerControlPurchaser(GetSKUs(JSON.Parse(serverControlFullJSON), "iapMSData", "iapCoinsData", "iapGemsData", "offerData"));
        }
        else
        {
            isNewFile = false;
            Purchaser = new ServerControlPurchaser(GetSKUs(JSON.Parse(serverControlFullJSON), "iapMSData", "iapCoinsData", "iapGemsData", "offerData"))
            {
                StoreCallback = (controller, extensions) =>
                {
                    ProcessData(m_node, controller, extensions);
                }
            };
        }
    }

    // Downloads required files from server
    IEnumerator DownloadData(string path)
    {
        downloadTimer = 0;
        isDownloadingFromServer = false;
        if (path == serverControlDataLocalPath)
        {
            // If json file exist in persistantdata
            if (File.Exists(serverControlDataLocalPath))
            {
                serverControlJSONData = File.ReadAllText(serverControlDataLocalPath);
            }
            // If no, then load from resources
            else
            {
                TextAsset ta = Resources.Load<TextAsset>("ServerControlData");
                serverControlJSONData = ta.ToString();
            }

            // Localization
            if (File.Exists(serverControlLocalizationLocalPath))
            {
                string text;
                using (StreamReader streamReader = new StreamReader(serverControlLocalizationLocalPath))
                {
                    text = streamReader.ReadToEnd();
                    serverControlLocalizationData = text;
                }
            }
            else
            {
                TextAsset ta = Resources.Load<TextAsset>("ServerControlLocalizedData");
                serverControlLocalizationData = ta.ToString();
            }
            LoadLocalizaton(serverControlLocalizationData);


            if (File.Exists(serverControlAssetBundleLocalPath))
            {
                byte[] byteData = File.ReadAllBytes(serverControlAssetBundleLocalPath);
                AssetBundle _bundle = null;
                try
                {
                    _bundle = AssetBundle.LoadFromMemory(byteData);
                }
                catch
                {
                    _bundle = null;
                }

                if (_bundle == null)
                {
                    File.Delete(serverControlAssetBundleLocalPath);
                    setDownloadPath();
                    StartCoroutine(DownloadData(serverControlDataLivePath));
                    yield break;
                }


                AssetBundleRequest assets = _bundle.LoadAllAssetsAsync<Sprite>();
                yield return assets;

                for (int i = 0; i < assets.allAssets.Length; i++)
                {
                    AssetBundleSprites.Add((Sprite)(object)assets.allAssets[i]);
                }
                _bundle.Unload(false);
            }
            // If no, then fetch from resources
            else
            {
                TextAsset ta = Resources.Load<TextAsset>("servercontrolassetbundle");
                AssetBundleData = ta.bytes;

                AssetBundle _bundle = AssetBundle.LoadFromMemory(AssetBundleData);
                AssetBundleRequest assets = _bundle.LoadAllAssetsAsync<Sprite>();
                yield return assets;

                for (int i = 0; i < assets.allAssets.Length; i++)
                {
                    AssetBundleSprites.Add((Sprite)(object)assets.allAssets[i]);
                }
                _bundle.Unload(false);
            }
            Debug.LogError("All Assets Downloaded");
            if (isDownloadDone == false)
            {
                isDownloadDone = true;
                ServerDataHandler.instance.SetFBUI();
            }
            yield return null;
        }
        else
        {
            isDownloadingFromServer = true;
            UnityWebRequest www = UnityWebRequest.Get(serverControlDataLivePath);
            www.SendWebRequest();

            while (!www.isDone)
            {
                downloadProgress1 = (int)(www.downloadProgress * 100);
                ChangeProgressText(downloadProgress1, downloadProgress2, downloadProgress3);
                yield return null;
            }
            downloadProgress1 = 100;
            yield return www;
            if (FallBackToLocalIfFailed(www))
                yield break;

            serverControlJSONData = www.downloadHandler.text;


            UnityWebRequest wwwFont = UnityWebRequest.Get(serverControlLocalizationLivePath);
            wwwFont.SendWebRequest();
            while (!wwwFont.isDone)
            {
                downloadProgress2 = (int)(wwwFont.downloadProgress * 100);
                ChangeProgressText(downloadProgress1, downloadProgress2, downloadProgress3);
                yield return null;
            }

            downloadProgress2 = 100;
            yield return wwwFont;
            if (FallBackToLocalIfFailed(wwwFont))
                yield break;
            serverControlLocalizationData = System.Text.Encoding.Unicode.GetString(wwwFont.downloadHandler.data);
            LoadLocalizaton(serverControlLocalizationData);

            UnityWebRequest wwwBundle = UnityWebRequest.Get(serverControlAssetBundleLivePath);
            wwwBundle.SendWebRequest();

            while (!wwwBundle.isDone)
            {
                downloadProgress3 = (int)(wwwBundle.downloadProgress * 100);
                ChangeProgressText(downloadProgress1, downloadProgress2, downloadProgress3);
                yield return null;
            }

            downloadProgress3 = 100;
            yield return wwwBundle;
            if (FallBackToLocalIfFailed(wwwBundle))
                yield break;

            //To get Raw Data From WWW
            byte[] byteData = wwwBundle.downloadHandler.data;
            AssetBundleData = null;
            AssetBundleData = byteData;

            AssetBundle _bundle = AssetBundle.LoadFromMemory(byteData);
            AssetBundleRequest assets = _bundle.LoadAllAssetsAsync<Sprite>();

            yield return assets;

            for (int i = 0; i < assets.allAssets.Length; i++)
            {
                AssetBundleSprites.Add(assets.allAssets[i] as Sprite);
            }

            _bundle.Unload(false);

            wwwBundle.Dispose();
            _bundle = null;

            serverControlFileLocalVersion = serverControlFileLiveVersion;
            isNewFile = true;
            Debug.LogError("From Download PAth---");
            if (isDownloadDone == false)
            {
                isDownloadDone = true;
                ServerDataHandler.instance.SetFBUI();
            }
        }
    }

    private bool FallBackToLocalIfFailed(UnityWebRequest request)
    {
        if (string.IsNullOrEmpty(request.error))
            return false;
        Debug.LogError("Download failed: " + request.error);
        request.Dispose();
        coroutine = DownloadData(serverControlDataLocalPath);
        localPath = serverControlDataLocalPath;
        StartCoroutine(coroutine);
        return true;
    }

    private void ChangeProgressText(int progress1, int progress2, int progress3)
    {
        int finalProgressVal = (progress1 + progress2 + progress3) / 3;

        if (ServerDataHandler.instance != null)
        {
            if (ServerDataHandler.instance.loadingText != null)
            {
                if (Global.oldLanguageSelected == "Arabic")
                {
                    if (Instance != null)
                    {
                        if (!Instance.isDownloadDone)
                        {
                            ServerDataHandler.instance.loadingText.text = ArabicFixer.Fix(Localization.Get("loading") + " (" + finalProgressVal + "%)", false, false);
                        }
                        else
                        {
                            ServerDataHandler.instance.loadingText.text = ArabicFixer.Fix(Localization.Get("loading"), false, false);
                        }
                    }
                    else
                    {
                        ServerDataHandler.instance.loadingText.text = ArabicFixer.Fix(Localization.Get("loading"), false, false);
                    }
                }
                else
                {
                    if (Instance != null)
                    {
                        if (!Instance.isDownloadDone)
                        {
                            ServerDataHandler.instance.loadingText.text = Localization.Get("loading") + " (" + finalProgressVal + "%)";
                        }
                        else
                        {
                            ServerDataHandler.instance.loadingText.text = Localization.Get("loading");
                        }
                    }
                    else
                    {
                        ServerDataHandler.instance.loadingText.text = Localization.Get("loading");
                    }
                }
            }
        }
    }

    private void LoadLocalizaton(string data)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(data);
        ServerControlLocalization.LoadCSV(bytes, false);
    }

    private void WriteFilesToLocal(string val, byte[] data)
    {
        try
        {
            File.WriteAllText(serverControlDataLocalPath, val);
            File.WriteAllBytes(serverControlAssetBundleLocalPath, data);
            File.WriteAllText(serverControlLocalizationLocalPath, serverControlLocalizationData);
        }
        catch (Exception exp)
        {
            Debug.LogError("Exp :" + exp.Message);
        }
    }

    private void ProcessData(JSONNode node, IStoreController controller, IExtensionProvider extension)
    {

        JSONNode m_node = JSONNode.Parse(serverControlFullJSON);
        for (int k = 0; k < 2; k++)
        {
            if (k == 0)
            {
                node = JSON.Parse(serverControlFullJSON)["NonPayer"];
            }
            else
            {
                node = JSON.Parse(serverControlFullJSON)["Payer"];
            }

                if (node["iapMSData"] != null && node["miniStoreTitle"] != null && node["iapCoinsData"] != null && node["iapGemsData"] != null && node["iapSlotTextData"] != null)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        string item = "iapMSData";
                        if (i == 0)
                        {
                            item = "iapMSData";
                        }
                        else if (i == 1)
                        {
                            item = "iapCoinsData";
                        }
                        else if (i == 2)
                        {
                            item = "iapGemsData";
                        }
                        else if (i == 3)
                        {
                            item = "offerData";
                        }

                        for (int j = 0; j < node[item].AsArray.Count; j++)
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(node[item][j]["skuName"].Value))
                                {
                                    if (!string.IsNullOrEmpty(controller.products.WithStoreSpecificID(node[item][j]["skuName"].Value).metadata.localizedPriceString))
                                        node[item][j]["price"].Value = controller.products.WithStoreSpecificID(node[item][j]["skuName"].Value).metadata.localizedPriceString;
                                    else
                                    {
                                        Debug.LogError("Localisation Value is Null");
                                    }
                                }
                                else {
                                    Debug.LogError("Key is null");
                                }
                            }
                            catch
                            {
                                Debug.LogError("OnCatch");
                            }
                        }
                    }
                }

            if (k == 0)
            {
                m_node["NonPayer"] = node;
            }
            else
            {
                m_node["Payer"] = node;
            }
        }

        if ((int)InAppPurchaseScript.typeOfPayer == 0)
        {
            serverControlJSONData = m_node["NonPayer"].ToString();
        }
        else
        {
            serverControlJSONData = m_node["Payer"].ToString();
        }
        WriteFilesToLocal(m_node.ToString(3), AssetBundleData);
        LocalizeData();
    }

    public void LocalizeData()
    {

        JSONNode m_node = JSONNode.Parse(serverControlJSONData);
        ServerControlLocalization.language = Localization.language;
        if (m_node["iapMSData"] != null && m_node["miniStoreTitle"] != null)
        {
            for (int i = 0; i < m_node["iapMSData"].AsArray.Count; i++)
            {
                m_node["iapMSData"][i]["titleKey"] = ServerControlLocalization.Get(m_node["iapMSData"][i]["titleKey"]);
            }

            m_node["miniStoreTitle"][0]["Title"] = ServerControlLocalization.Get(m_node["miniStoreTitle"][0]["Title"]);
            m_node["miniStoreTitle"][0]["Description"] = ServerControlLocalization.Get(m_node["miniStoreTitle"][0]["Description"]);
            m_node["miniStoreTitle"][0]["OfferInfo"] = ServerControlLocalization.Get(m_node["miniStoreTitle"][0]["OfferInfo"]);
        }

        if (m_node["iapSlotTextData"] != null)
        {
            for (int i = 0; i < m_node["iapSlotTextData"].AsArray.Count; i++)
            {
                m_node["iapSlotTextData"][i]["Title"] = ServerControlLocalization.Get(m_node["iapSlotTextData"][i]["Title"]);
                m_node["iapSlotTextData"][i]["SubTitle"] = ServerControlLocalization.Get(m_node["iapSlotTextData"][i]["SubTitle"]);
                m_node["iapSlotTextData"][i]["ButtonText"] = ServerControlLocalization.Get(m_node["iapSlotTextData"][i]["ButtonText"]);
            }
        }

        if (m_node["autoPopupData"] != null)
        {
            for (int i = 0; i < m_node["autoPopupData"].AsArray.Count; i++)
            {
                m_node["autoPopupData"][i]["Title"] = ServerControlLocalization.Get(m_node["autoPopupData"][i]["Title"]);
                m_node["autoPopupData"][i]["SubTitle"] = ServerControlLocalization.Get(m_node["autoPopupData"][i]["SubTitle"]);
                m_node["autoPopupData"][i]["ButtonText"] = ServerControlLocalization.Get(m_node["autoPopupData"][i]["ButtonText"]);
                m_node["autoPopupData"][i]["EndingInText"] = ServerControlLocalization.Get(m_node["autoPopupData"][i]["EndingInText"]);
            }
        }

        if (m_node["offerData"] != null)
        {
            for (int i = 0; i < m_node["offerData"].AsArray.Count; i++)
            {
                m_node["offerData"][i]["offerEndPopup"] = ServerControlLocalization.Get(m_node["offerData"][i]["offerEndPopup"]);
            }
        }


        serverControlLocalizedJSON = m_node.ToString(3);

        if (GetData != null)
        {
            GetData(m_node, AssetBundleSprites);
        }

        SceneManager.sceneLoaded += (scene, mode) =>
        {
            StartCoroutine("InvokeGetDataMethod");
            if (SceneLoaded != null)
            {
                SceneLoaded();
            }
        };

        SceneManager.sceneUnloaded += (currentScene) =>
        {
            StopCoroutine("InvokeGetDataMethod");
            if (SceneUnloaded != null)
            {
                SceneUnloaded();
            }
        };
    }

    public string[] GetSKUs(JSONNode node, params string[] key)
    {
        List<string> newSKU = new List<string>();
        for (int i = 0; i < 2; i++)
        {
            for (int k = 0; k < (key.Length); k++)
            {
                for (int j = 0; j < node[i][key[k]].AsArray.Count; j++)
                {
                    newSKU.Add(node[i][key[k]][j]["skuName"]);
                }
            }
        }
        return newSKU.ToArray();
    }

    public void BuyConsumable(string sku)
    {
        Purchaser.BuyProductID(sku);
    }

    private IEnumerator InvokeGetDataMethod()
    {
        GameObject m_obj = new GameObject();
        m_obj.AddComponent<StartEventCheck>();
        m_obj.name = "StartCheck";
        if (m_obj)
        {
            yield return new WaitUntil(() => m_obj != null && m_obj.GetComponent<StartEventCheck>().isStartCalled);

            yield return null;

            if (GetData != null)
                GetData(JSON.Parse(serverControlLocalizedJSON), AssetBundleSprites);

            Destroy(m_obj);
        }
    }

    public void InvokePurhcaseCompleted(PurchaseEventArgs e)
    {
        JSONNode node = JSON.Parse(serverControlJSONData);
        PurchasedProduct pp = new PurchasedProduct();

        for (int i = 0; i < node.keys.ToList().Count; i++)
        {
            for (int j = 0; j < node[i].keys.ToList().Count; j++)
            {
                if (string.Equals(e.purchasedProduct.definition.id, node[i][j]["skuName"].Value, StringComparison.Ordinal))
                {
                    pp.ID = node[i][j]["id"];
                    pp.SKU = node[i][j]["skuName"];
                    pp.Type = node[i][j]["type"];
                    pp.RewardCoins = ((int.Parse(node[i][j]["coinRewarded"]) * int.Parse(node[i][j]["offerMultipier"])) + int.Parse(node[i][j]["offerCoinRewarded"])).ToString();
                    pp.RewardGems = ((int.Parse(node[i][j]["gemRewarded"]) * int.Parse(node[i][j]["offerMultipier"])) + int.Parse(node[i][j]["offerGemRewarded"])).ToString();
                    pp.Price = node[i][j]["price"].Value;
                }
            }
        }
        if (PurchaseComplete != null)
            PurchaseComplete(node, e, pp);
    }

    public MonoBehaviour GetMonoBehaviour()
    {
        return this;
    }

    #endregion
}

#region ServerControlPurchaser
public class ServerControlPurchaser : IStoreListener
{
    public static IStoreController serverControlStoreController;

    public Action<IStoreController, IExtensionProvider> StoreCallback;

    public ServerControlPurchaser(params string[] sku)
    {
        if (serverControlStoreController == null)
        {
            InitializePurchasing(sku);
        }
    }

    public void InitializePurchasing(string[] sku)
    {
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(
                "GOOGLE_PLAY_PUBLIC_KEY");


        for (int i = 0; i < sku.Length; i++)
        {
            builder.AddProduct(sku[i], ProductType.Consumable);
        }

        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        serverControlStoreController = controller;

        if (StoreCallback != null)
        {
            StoreCallback(controller, extensions);
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        if (StoreCallback != null)
        {
            StoreCallback(null, null);
        }
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        ServerIAPHandler.Instance.InvokePurhcaseCompleted(e);
        return PurchaseProcessingResult.Complete;
    }

    bool IsInitialized()
    {
        return serverControlStoreController == null ? false : true;
    }

    public void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = serverControlStoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                serverControlStoreController.InitiatePurchase(product);
            }
        }
    }
}
#endregion

#region PurchasedProduct
public class PurchasedProduct
{
    public string ID;
    public string SKU;
    public string RewardCoins;
    public string RewardGems;
    public string Type;
    public string Price;
}
#endregion

#region StartEventCheck
public class StartEventCheck : MonoBehaviour
{
    public bool isStartCalled = false;

    private void Start()
    {
        isStartCalled = true;
    }
}
#endregion
