// Stands in for the AWS Mobile SDK for Unity: Amazon (UnityInitializer, AWSConfigs, RegionEndpoint),
// Amazon.Runtime, Amazon.CognitoIdentity (CognitoAWSCredentials) and Amazon Mobile Analytics
// (Amazon.MobileAnalytics.MobileAnalyticsManager). Nothing is sent to AWS: recorded events are kept
// in memory (MobileAnalyticsManager.RecordedEvents) and logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Amazon
{
	public static class UnityInitializer
	{
		/// <summary>
		/// The body is empty, so the game object is ignored; the SDK's version uses it to run the
		/// SDK's Unity-side work.
		/// </summary>
		public static void AttachToGameObject(GameObject gameObject) { }
	}

	public static class AWSConfigs
	{
		public enum HttpClientOption { UnityWWW, UnityWebRequest }
		public static HttpClientOption HttpClient { get; set; }
	}

	public class RegionEndpoint
	{
		public static readonly RegionEndpoint USEast1 = new RegionEndpoint("us-east-1");
		static readonly List<RegionEndpoint> known = new List<RegionEndpoint> { USEast1 };

		public string SystemName { get; private set; }

		RegionEndpoint(string systemName) { SystemName = systemName; }

		public static RegionEndpoint GetBySystemName(string systemName)
		{
			RegionEndpoint r = known.FirstOrDefault(e => e.SystemName == systemName);
			if (r == null)
			{
				r = new RegionEndpoint(systemName);
				known.Add(r);
			}
			return r;
		}

		public override string ToString() { return SystemName; }
	}
}

namespace Amazon.Runtime
{
	public abstract class AWSCredentials { }
}

namespace Amazon.CognitoIdentity
{
	public class CognitoAWSCredentials : Amazon.Runtime.AWSCredentials
	{
		public string IdentityPoolId { get; private set; }
		public RegionEndpoint Region { get; private set; }

		public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region)
		{
			IdentityPoolId = identityPoolId;
			Region = region;
		}
	}
}

namespace Amazon.MobileAnalytics.MobileAnalyticsManager
{
	public interface IEvent
	{
		string EventType { get; }
	}

	public class CustomEvent : IEvent
	{
		readonly Dictionary<string, string> attributes = new Dictionary<string, string>();
		readonly Dictionary<string, double> metrics = new Dictionary<string, double>();

		public string EventType { get; private set; }
		public IDictionary<string, string> AllAttributes { get { return attributes; } }
		public IDictionary<string, double> AllMetrics { get { return metrics; } }

		public CustomEvent(string eventType) { EventType = eventType; }

		public void AddAttribute(string attributeName, string attributeValue) { attributes[attributeName] = attributeValue; }
		public void AddMetric(string metricName, double metricValue) { metrics[metricName] = metricValue; }

		public override string ToString()
		{
			return EventType + " " + string.Join(", ", attributes.Select(a => a.Key + "=" + a.Value).Concat(metrics.Select(m => m.Key + "=" + m.Value)));
		}
	}

	public class MonetizationEvent : CustomEvent
	{
		public MonetizationEvent() : base("_monetization.purchase") { }

		public double Quantity { get; set; }
		public double ItemPrice { get; set; }
		public string ProductId { get; set; }
		public string ItemPriceFormatted { get; set; }
		public string Store { get; set; }
		public string TransactionId { get; set; }
		public string Currency { get; set; }

		public override string ToString()
		{
			return EventType + " " + ProductId + " x" + Quantity + " " + ItemPrice + " " + Currency + " (" + ItemPriceFormatted + ") " + Store + " " + TransactionId;
		}
	}

	public class MobileAnalyticsManager
	{
		static readonly Dictionary<string, MobileAnalyticsManager> instances = new Dictionary<string, MobileAnalyticsManager>();

		/// Every event recorded, by any instance, oldest first.
		public static readonly List<IEvent> RecordedEvents = new List<IEvent>();

		public string AppId { get; private set; }

		MobileAnalyticsManager(string appId) { AppId = appId; }

		/// <summary>
		/// Here credentials and regionEndpoint are ignored, while the SDK's manager uses them to
		/// deliver events to AWS; instances are keyed by app ID, and a null ID shares the
		/// empty-string key.
		/// </summary>
		public static MobileAnalyticsManager GetOrCreateInstance(string appID, Amazon.Runtime.AWSCredentials credentials, RegionEndpoint regionEndpoint)
		{
			MobileAnalyticsManager m;
			if (!instances.TryGetValue(appID ?? "", out m))
			{
				m = new MobileAnalyticsManager(appID);
				instances[appID ?? ""] = m;
			}
			return m;
		}

		public void RecordEvent(IEvent theEvent)
		{
			RecordedEvents.Add(theEvent);
			Debug.Log("[Amazon Mobile Analytics stand-in] " + theEvent);
		}
	}
}
