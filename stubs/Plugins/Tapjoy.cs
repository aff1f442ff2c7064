// Stands in for the Tapjoy SDK for Unity (namespace TapjoyUnity). Connect succeeds on the next frame,
// but no placement has content: RequestContent answers OnRequestSuccess and never OnContentReady,
// ShowContent shows nothing, and a currency balance request answers a failure. Only a test's own call
// to TJPlacement.MakeContentReadyForTest gives a placement content (it is shown once, then dismissed).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public delegate void OnConnectSuccessHandler();
		public delegate void OnConnectFailureHandler();
		public delegate void OnGetCurrencyBalanceResponseHandler(string currencyName, int balance);
		public delegate void OnGetCurrencyBalanceResponseFailureHandler(string error);
		public delegate void OnEarnedCurrencyHandler(string currencyName, int amount);

		public static event OnConnectSuccessHandler OnConnectSuccess;
		public static event OnConnectFailureHandler OnConnectFailure;
		public static event OnGetCurrencyBalanceResponseHandler OnGetCurrencyBalanceResponse;
		public static event OnGetCurrencyBalanceResponseFailureHandler OnGetCurrencyBalanceResponseFailure;
		/// <summary>
		/// This stub never raises OnEarnedCurrency. The Tapjoy SDK raises it when the player has
		/// earned currency.
		/// </summary>
		public static event OnEarnedCurrencyHandler OnEarnedCurrency;

		public static bool IsConnected { get; private set; }

		public static void Connect()
		{
			PluginRunner.Later(() =>
			{
				IsConnected = true;
				if (OnConnectSuccess != null) OnConnectSuccess();
			});
		}

		public static void GetCurrencyBalance()
		{
			PluginRunner.Later(() =>
			{
				if (OnGetCurrencyBalanceResponseFailure != null) OnGetCurrencyBalanceResponseFailure("No currency service");
			});
		}
	}

	public class TJActionRequest
	{
		public string requestId;
		public string token;

		/// <summary>
		/// Both methods do nothing in this stub. In the Tapjoy SDK they report the result of a
		/// reward or purchase request back to the SDK.
		/// </summary>
		public void Completed() { }
		public void Cancelled() { }
	}

	public class TJPlacement
	{
		public delegate void OnRequestSuccessHandler(TJPlacement placement);
		public delegate void OnRequestFailureHandler(TJPlacement placement, string error);
		public delegate void OnContentReadyHandler(TJPlacement placement);
		public delegate void OnContentShowHandler(TJPlacement placement);
		public delegate void OnContentDismissHandler(TJPlacement placement);
		public delegate void OnRewardRequestHandler(TJPlacement placement, TJActionRequest request, string itemId, int quantity);
		public delegate void OnPurchaseRequestHandler(TJPlacement placement, TJActionRequest request, string productId);

		public static event OnRequestSuccessHandler OnRequestSuccess;
		public static event OnRequestFailureHandler OnRequestFailure;
		public static event OnContentReadyHandler OnContentReady;
		public static event OnContentShowHandler OnContentShow;
		public static event OnContentDismissHandler OnContentDismiss;
		/// <summary>
		/// This stub never raises OnRewardRequest or OnPurchaseRequest, since no placement ever
		/// shows real content. The SDK raises them when shown content asks for a reward or a
		/// purchase.
		/// </summary>
		public static event OnRewardRequestHandler OnRewardRequest;
		public static event OnPurchaseRequestHandler OnPurchaseRequest;

		static readonly HashSet<string> readyForTest = new HashSet<string>();

		readonly string name;
		bool contentAvailable;

		TJPlacement(string name) { this.name = name; }

		public static TJPlacement CreatePlacement(string placementName)
		{
			return new TJPlacement(placementName);
		}

		/// For tests only: the next content request of this placement finds content.
		public static void MakeContentReadyForTest(string placementName)
		{
			readyForTest.Add(placementName);
		}

		public string GetName() { return name; }

		public bool IsContentAvailable() { return contentAvailable; }

		public void RequestContent()
		{
			PluginRunner.Later(() =>
			{
				if (!Tapjoy.IsConnected)
				{
					if (OnRequestFailure != null) OnRequestFailure(this, "Not connected");
					return;
				}
				if (OnRequestSuccess != null) OnRequestSuccess(this);
				if (readyForTest.Remove(name))
				{
					contentAvailable = true;
					if (OnContentReady != null) OnContentReady(this);
				}
			});
		}

		public void ShowContent()
		{
			if (!contentAvailable)
			{
				Debug.Log("[Tapjoy stand-in] no content to show for " + name);
				return;
			}
			contentAvailable = false;
			PluginRunner.Later(() =>
			{
				if (OnContentShow != null) OnContentShow(this);
				if (OnContentDismiss != null) OnContentDismiss(this);
			});
		}
	}
}
