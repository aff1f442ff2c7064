using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pack a purchase credits; named as the store SKUs, since a bought SKU is parsed into this.
/// </summary>
public enum PackRequested
{
	Default,
	cascade,
	chineseOffer_coinPack2,
	chineseOffer_coinPack3,
	chineseOffer_coinPack4,
	chineseOffer_coinPack5,
	chineseOffer_coinPack6,
	chineseOffer_gemPack2,
	chineseOffer_gemPack3,
	chineseOffer_gemPack4,
	chineseOffer_gemPack5,
	chineseOffer_gemPack6,
	christmasOffer_coinpack2,
	christmasOffer_coinpack3,
	christmasOffer_coinpack4,
	christmasOffer_coinpack5,
	christmasOffer_gempack2,
	christmasOffer_gempack3,
	christmasOffer_gempack4,
	christmasOffer_gempack5,
	coin_pack2_npu_anniversary_offer,
	coin_pack3_npu_anniversary_offer,
	coin_pack4_pu_anniversary_offer,
	coin_pack6_pu_anniversary_offer,
	coinpack1,
	coinpack2,
	coinpack3,
	coinpack4,
	coinpack5,
	coinpack6,
	combo_pack_cms_10,
	combo_pack_cms_5,
	combo_pack_pu_anniversary_offer,
	combopack1,
	easterOffer_comboPack,
	gem_pack3_npu_anniversary_offer,
	gem_pack4_pu_anniversary_offer,
	gem_pack5_npu_anniversary_offer,
	gem_pack6_pu_anniversary_offer,
	gempack1,
	gempack2,
	gempack3,
	gempack4,
	gempack5,
	gempack6,
	npu_fortnightly_offer,
	npu_monthly_offer,
	npu_starter_offer,
	offer_coin_pack1,
	offer_coin_pack2,
	offer_gem_pack1,
	offer_gem_pack2,
	pu_fortnightly_offer1,
	pu_fortnightly_offer2,
	pu_fortnightly_offer3,
	pu_monthly_offer1,
	pu_monthly_offer2,
	pu_monthly_offer3,
	starter_coin_pack,
	starter_coin_pack1,
	starter_gem_pack,
	starter_gem_pack1
}

/// <summary>
/// Spending tier from the lifetime USD spend (Monetization.TotalUsdSpentOnIap).
/// </summary>
public enum PlayerMonetizationState
{
	Minnow,
	Dolphin,
	Whale,
	SuperWhale,
	SuperEpicWhale
}

/// <summary>
/// Every real-money purchase, kept in PlayerPrefs "iap_data" and in the cloud save as JSON.
/// </summary>
[System.Serializable]
public class IapData
{
	public List<PurchaseData> purchaseDataList = new List<PurchaseData>();

	[System.Serializable]
	public class PurchaseData
	{
		public string purchaseTime;
		public float priceInUsd;
	}
}

/// <summary>
/// One offer row of the offer sheet, read with JsonUtility; all values are kept as the sheet's text.
/// </summary>
[System.Serializable]
public class OfferStackElement
{
	public string id;
	public string skuName;
	public string price;
	public string coinRewarded;
	public string gemRewarded;
	public string offerCoinRewarded;
	public string offerGemRewarded;
	public string offerCoinMultipier;
	public string offerGemMultipier;
	public string showTimer;
	public string showCount;
	public string maxCount;
}

/// <summary>
/// How often an offer of the cascade may still be bought, and since when it runs.
/// </summary>
[System.Serializable]
public class IAPElementData
{
	public string id;
	public string startDate;
	public string maxCount;
	public bool isExpired;
}

[System.Serializable]
public class IAPElementList
{
	public List<IAPElementData> list = new List<IAPElementData>();
}

/// <summary>
/// The offer popup now shown: when it started and for how many days it runs.
/// </summary>
[System.Serializable]
public class PopupDetails
{
	public string id;
	public string startDate;
	public string validDays;
}

/// <summary>
/// A coin or gem pack slot of the store, whose images the server's asset bundle replaces.
/// </summary>
[System.Serializable]
public class IAPElement
{
	public Image bg;
	public Image coinOrGemImage;
}

/// <summary>
/// An extra store slot whose texts come from the server's iapSlotTextData.
/// </summary>
[System.Serializable]
public class IAPExtraSlot
{
	public Text title;
	public Text subTitle;
	public Text buttonText;
}
