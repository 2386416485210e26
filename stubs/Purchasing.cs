// Stand-in for the store service (UnityEngine.Purchasing). It collects the products and answers on the
// next frame, as the store answers later: initialisation succeeds, and every purchase fails unpaid
// (PaymentDeclined). Only a test's own call (UnityPurchasing.pays, internal to the tests) makes it pay.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
	public interface IStoreListener {
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args);
		void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase (Product product);
	}

	public interface IStoreExtension { }

	public interface IExtensionProvider {
		T GetExtension<T> () where T : IStoreExtension;
	}

	/// <summary>Only the Apple branch asks for it; this platform is not Apple's.</summary>
	public interface IAppleExtensions : IStoreExtension {
		void RestoreTransactions (Action<bool> callback);
	}

	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class GooglePlay { public const string Name = "GooglePlay"; }

	/// <summary>Store-specific product identifiers, each with its store's name.</summary>
	public class IDs : Dictionary<string, string> { }

	public class StandardPurchasingModule {
		public static StandardPurchasingModule Instance () { return new StandardPurchasingModule (); }
	}

	public class ProductDefinition {
		public string id;
		public ProductType type;
	}

	public class Product {
		public ProductDefinition definition;
		public bool availableToPurchase = true;
	}

	public class ProductCollection {
		internal List<Product> all = new List<Product> ();
		public Product WithID (string id) { return all.Find (p => p.definition.id == id); }
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct;
	}

	public class ConfigurationBuilder {
		internal ProductCollection products = new ProductCollection ();

		public static ConfigurationBuilder Instance (StandardPurchasingModule module) { return new ConfigurationBuilder (); }

		public ConfigurationBuilder AddProduct (string id, ProductType type, IDs storeIDs) {
			products.all.Add (new Product { definition = new ProductDefinition { id = id, type = type } });
			return this;
		}
	}

	public static class UnityPurchasing {
		/// <summary>Set by a test's own call only; nothing of the game or the host sets it.</summary>
		internal static bool pays;

		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder) {
			var store = new Store { listener = listener, products = builder.products };
			Engine.Later (0, () => listener.OnInitialized (store, store));
		}

		class Store : IStoreController, IExtensionProvider {
			internal IStoreListener listener;
			public ProductCollection products { get; set; }

			public void InitiatePurchase (Product product) {
				Engine.Later (0, () => {
					if (pays)
						listener.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = product });
					else
						listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
				});
			}

			public T GetExtension<T> () where T : IStoreExtension { return default(T); }
		}
	}
}
