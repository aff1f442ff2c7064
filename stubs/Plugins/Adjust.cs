// Stands in for the Adjust SDK for Unity (com.adjust.sdk) and its purchase-verification plug-in
// (com.adjust.sdk.purchase). Nothing is sent to Adjust. Purchase verification answers
// ADJPVerificationStateFailed on the next frame (the stand-in stores take no money); only a test's own
// call to AdjustPurchase.PassNextVerificationForTest makes the next verification pass. Verifications
// asked for are kept in AdjustPurchase.Verifications and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.adjust.sdk
{
	public class Adjust : MonoBehaviour
	{
		public bool eventBuffering;
	}

	public class AdjustAttribution
	{
		public string trackerToken { get; set; }
		public string trackerName { get; set; }
		public string network { get; set; }
		public string campaign { get; set; }
		public string adgroup { get; set; }
		public string creative { get; set; }
		public string clickLabel { get; set; }
	}
}

namespace com.adjust.sdk.purchase
{
	public enum ADJPVerificationState
	{
		ADJPVerificationStatePassed,
		ADJPVerificationStateFailed,
		ADJPVerificationStateUnknown,
		ADJPVerificationStateNotVerified
	}

	public class ADJPVerificationInfo
	{
		public ADJPVerificationState? VerificationState { get; internal set; }
		public int? StatusCode { get; internal set; }
		public string Message { get; internal set; }
	}

	public class AdjustPurchase : MonoBehaviour
	{
		static int passes;

		/// The item SKUs whose purchases were sent for verification, oldest first.
		public static readonly List<string> Verifications = new List<string>();

		/// For tests only: the next verification passes.
		public static void PassNextVerificationForTest()
		{
			passes++;
		}

		public static void VerifyPurchaseAndroid(string itemSku, string itemToken, string developerPayload, Action<ADJPVerificationInfo> verificationInfoDelegate, string sceneName = "AdjustPurchase")
		{
			Verifications.Add(itemSku);
			bool pass = passes > 0;
			if (pass) passes--;
			ADJPVerificationInfo info = new ADJPVerificationInfo
			{
				VerificationState = pass ? ADJPVerificationState.ADJPVerificationStatePassed : ADJPVerificationState.ADJPVerificationStateFailed,
				StatusCode = pass ? 200 : 406,
				Message = pass ? "Verified by a test" : "Purchase not verified: no payment was taken"
			};
			Debug.Log("[Adjust purchase stand-in] verification of " + itemSku + ": " + info.VerificationState);
			if (verificationInfoDelegate != null) PluginRunner.Later(() => verificationInfoDelegate(info));
		}
	}
}
