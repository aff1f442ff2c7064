/*
 * Fills a server-configured offer popup from a JSON node and a sprite list, shows it and handles
 * its two buttons. DisplayPopUp applies the data, starts the countdown through ChineseNewYearEvent
 * and shows the shared background. DisablePopup hides the popup, its decorations and that
 * background.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using SimpleJSON;

public class ServerAutoPopup : MonoBehaviour {
    public static ServerAutoPopup instance;

    public GameObject Timer;
    public GameObject Decorations;

    public Image coinImage;
    public Image gemImage;
    public Image coinMultiplier;
    public Image gemMultiplier;
    public Image coinBonus;
    public Image gemBonus;
    public Image coinBG;
    public Image gemBG;
    public Image label;

	public Text coinAmount;
	public Text gemAmount;
	public Text getText;
	public Text endingInText;
    public Text timer;
    public Text title;
    public Text description;

    public Button getButton;
    public Button closeButton;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// The Get button opens the store on in-app tab 3 and closes silently, doing nothing if there
    /// is no store state. The Close button closes with a tap sound.
    /// </summary>
    void Start()
    {
        getButton.onClick.AddListener(() =>{
            if (StoreMenuState.instance)
            {
                StoreMenuState.instance.OnClickStoreState();
                StoreMenuState.instance.OnClickChooseInApp(3);
                DisablePopup(false);
            }
        });

        closeButton.onClick.AddListener(() =>
        {
            DisablePopup(true);                    
        });
    }

    /// <summary>
    /// bool.Parse throws unless each flag field reads "true" or "false". Sprites are matched by
    /// exact name, and List.Find yields null when nothing matches, leaving that Image without a
    /// sprite.
    /// </summary>
    public void SetPopupData(JSONNode node , List<Sprite> sprites)
    {
        coinMultiplier.gameObject.SetActive(bool.Parse(node["coinMultiplierShow"]));
        coinBonus.gameObject.SetActive(bool.Parse(node["coinBonusShow"]));
        gemMultiplier.gameObject.SetActive(bool.Parse(node["gemMultiplierShow"]));
        gemBonus.gameObject.SetActive(bool.Parse(node["gemBonusShow"]));

        title.text = node["Title"];
        description.text = node["SubTitle"];
        getText.text = node["ButtonText"];
        coinAmount.text = node["CoinAmount"];
        gemAmount.text = node["GemAmount"];
        endingInText.text = node["EndingInText"];

        coinImage.sprite = sprites.Find(s => s.name == node["CoinImage"].Value);
        gemImage.sprite = sprites.Find(s => s.name == node["GemImage"].Value);
        coinMultiplier.sprite = sprites.Find(s => s.name == node["CoinMultiplier"].Value);
        gemMultiplier.sprite = sprites.Find(s => s.name == node["GemMultplier"].Value);
        coinBonus.sprite = sprites.Find(s => s.name == node["CoinBonus"].Value);
        gemBonus.sprite = sprites.Find(s => s.name == node["GemBonus"].Value);
        coinBG.sprite = sprites.Find(s => s.name == node["CoinBG"].Value);
        gemBG.sprite = sprites.Find(s => s.name == node["GemBG"].Value);
        label.sprite = sprites.Find(s => s.name == node["Label"].Value);
        Timer.SetActive(bool.Parse(node["showTimer"]));
        bool showDecorations = bool.Parse(node["showDecorations"]);
        if (showDecorations) {
            // It expects ten Decorations children. Each "imageN" value reads
            // "sprite,x,y,width,height"; for example "star,10,-20,64,64" gives anchored position
            // (10,-20) and size 64×64. A first field containing "-1" hides that child instead.
            for (int i = 0; i <= 9; i++) {
                string[] data = (node["image" + i].Value).ToString().Split(',');
                if (data[0].Contains("-1")) {
                    Decorations.transform.GetChild(i).GetComponent<Image>().enabled = false;
                    continue;
                }else {
                    Decorations.transform.GetChild(i).GetComponent<Image>().sprite = sprites.Find(s => s.name == (data[0]).ToString());
                    Decorations.transform.GetChild(i).GetComponent<RectTransform>().anchoredPosition = new Vector2(float.Parse(data[1]), float.Parse(data[2]));
                    Decorations.transform.GetChild(i).GetComponent<RectTransform>().sizeDelta = new Vector2(float.Parse(data[3]), float.Parse(data[4]));
                }
            }
        }
        // When decorations are off, the whole container is hidden and its children are left as
        // they were.
        Decorations.SetActive(showDecorations);
    }

    /// <summary>
    /// The data is applied before the popup becomes active, so it never shows stale content.
    /// </summary>
    public void DisplayPopUp(JSONNode node , List<Sprite> sprites)
    {
		SetPopupData (node , sprites);
        ChineseNewYearEvent.instance.DisplayChineseOfferPopUp();
        ChineseNewYearEvent.instance.chineseBG.SetActive (true);
		gameObject.SetActive (true);
	}

	/// <summary>
	/// Only the Close path plays a sound; the Get button passes false.
	/// </summary>
	public void DisablePopup(bool isSound)
	{
        if(isSound)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        }
        Decorations.SetActive(false);
        gameObject.SetActive (false);
        ChineseNewYearEvent.instance.chineseBG.SetActive(false);
    }
}
