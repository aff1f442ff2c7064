// Stands in for Unity IAP (UnityEngine.Purchasing and UnityEngine.Purchasing.Security). There is no
// store behind it: UnityPurchasing.Initialize answers OnInitialized on the next frame with a controller
// holding the products it was given (no receipt, no localized price), and every InitiatePurchase
// answers OnPurchaseFailed (PaymentDeclined), unpaid. Only a test's own call to
// UnityPurchasing.ApproveNextPurchase makes the next purchase of that product succeed (ProcessPurchase
// with a Unity-IAP-shaped receipt).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }
		public string localizedTitle { get; internal set; }
		public string localizedDescription { get; internal set; }
		public string isoCurrencyCode { get; internal set; }
		public decimal localizedPrice { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get; internal set; }
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }
		public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			// The stand-in store knows no prices: the game keeps the prices it has from its own data.
			metadata = new ProductMetadata { localizedPriceString = "", localizedTitle = "", localizedDescription = "", isoCurrencyCode = "" };
			availableToPurchase = true;
		}
	}

	public class ProductCollection
	{
		public Product[] all { get; private set; }

		internal ProductCollection(Product[] products) { all = products; }

		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
		public Product WithStoreSpecificID(string id) { return all.FirstOrDefault(p => p.definition.storeSpecificId == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void InitiatePurchase(string productId);
		void ConfirmPendingPurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreExtension { }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IPurchasingModule { }
	public interface IStoreConfiguration { }

	public interface IGooglePlayConfiguration : IStoreConfiguration
	{
		void SetPublicKey(string key);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return instance; }
	}

	public class ConfigurationBuilder
	{
		sealed class GooglePlayConfiguration : IGooglePlayConfiguration
		{
			public string publicKey;
			public void SetPublicKey(string key) { publicKey = key; }
		}

		readonly GooglePlayConfiguration googlePlay = new GooglePlayConfiguration();
		internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

		/// <summary>
		/// Both modules are ignored here, while the real builder takes its stores from them.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

		/// <summary>
		/// Only the Google Play configuration exists here, while the real builder also offers the
		/// other stores' configurations; a key given to it is only kept.
		/// </summary>
		public T Configure<T>() where T : IStoreConfiguration
		{
			if (googlePlay is T) return (T)(object)googlePlay;
			throw new ArgumentException("No store configuration of type " + typeof(T).Name);
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			if (!definitions.Any(d => d.id == id)) definitions.Add(new ProductDefinition(id, id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static readonly HashSet<string> approved = new HashSet<string>();
		static int transactions;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// The listener always gets OnInitialized, even with no products, while real Unity IAP
			// reports OnInitializeFailed with NoProductsAvailable.
			StandInStore store = new StandInStore(listener, builder.definitions.Select(d => new Product(d)).ToArray());
			Debug.Log("[Unity IAP stand-in] initialising with " + store.products.all.Length + " products");
			PluginRunner.Later(() => listener.OnInitialized(store, store));
		}

		/// For tests only: the next purchase of this product is paid and succeeds.
		public static void ApproveNextPurchase(string productId)
		{
			approved.Add(productId);
		}

		sealed class StandInStore : IStoreController, IExtensionProvider
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; private set; }

			public StandInStore(IStoreListener listener, Product[] products)
			{
				this.listener = listener;
				this.products = new ProductCollection(products);
			}

			public void InitiatePurchase(string productId)
			{
				InitiatePurchase(products.WithID(productId));
			}

			public void InitiatePurchase(Product product)
			{
				if (product == null)
				{
					Debug.Log("[Unity IAP stand-in] purchase of an unknown product");
					return;
				}
				string id = product.definition.id;
				if (!approved.Remove(id))
				{
					Debug.Log("[Unity IAP stand-in] purchase of " + id + " failed: not paid");
					PluginRunner.Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
					return;
				}
				transactions++;
				string transaction = "STANDIN." + transactions;
				string json = MiniJsonCore.Serialize(new Dictionary<string, object> { { "orderId", transaction }, { "packageName", Application.identifier }, { "productId", id }, { "purchaseToken", "token." + transaction } });
				// The signature is empty, while a real Google Play receipt carries the store's
				// signature.
				string payload = MiniJsonCore.Serialize(new Dictionary<string, object> { { "json", json }, { "signature", "" } });
				product.transactionID = transaction;
				product.receipt = MiniJsonCore.Serialize(new Dictionary<string, object> { { "Store", "GooglePlay" }, { "TransactionID", transaction }, { "Payload", payload } });
				Debug.Log("[Unity IAP stand-in] purchase of " + id + " approved by a test");
				PluginRunner.Later(() => listener.ProcessPurchase(new PurchaseEventArgs(product)));
			}

			/// <summary>
			/// Does nothing here, while the real controller finishes the pending transaction with
			/// the store.
			/// </summary>
			public void ConfirmPendingPurchase(Product product) { }

			/// <summary>
			/// Every extension comes back as default (null), while the real provider hands out the
			/// store's extension objects.
			/// </summary>
			public T GetExtension<T>() where T : IStoreExtension { return default(T); }
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public class IAPSecurityException : Exception
	{
		public IAPSecurityException() { }
		public IAPSecurityException(string message) : base(message) { }
	}
}
