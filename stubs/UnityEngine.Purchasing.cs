// Stand-in for the store's billing (UnityEngine.Purchasing): it answers unpaid. Every purchase ends in
// OnPurchaseFailed, unless a test's own call to ApproveNextPurchase lets the next one go through
// ProcessPurchase. Every product is priced at Price.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription,
	}

	public enum PurchaseProcessingResult
	{
		Complete,
	}

	public enum InitializationFailureReason
	{
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined,
	}

	public interface IPurchasingModule { }

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreController
	{
		ProductCollection products { get; }

		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);

		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class IDs : IEnumerable
	{
		Dictionary<string, string> mIds = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
				mIds[store] = id;
		}

		public IEnumerator GetEnumerator() { return mIds.GetEnumerator(); }
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public string storeSpecificId { get; internal set; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
		public bool availableToPurchase { get; internal set; }
	}

	public class ProductCollection
	{
		internal List<Product> mProducts = new List<Product>();

		public Product WithID(string id) { return mProducts.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public class ConfigurationBuilder
	{
		internal ProductCollection mProducts = new ProductCollection();

		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			// The type and storeIDs are ignored, so storeSpecificId is the product id itself,
			// where Unity takes the id given for the current store.
			ProductDefinition definition = new ProductDefinition { id = id, storeSpecificId = id };
			mProducts.mProducts.Add(new Product { definition = definition, metadata = new ProductMetadata { localizedPriceString = UnityPurchasing.Price }, availableToPurchase = true });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			public IStoreListener mListener;

			public ProductCollection products { get; set; }

			public void InitiatePurchase(Product product)
			{
				if (sbApproved)
				{
					sbApproved = false;
					mListener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				}
				else
				{
					mListener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}

			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

			/// <summary>
			/// Always reports failure at once, where Apple's store would restore the products
			/// already owned.
			/// </summary>
			public void RestoreTransactions(Action<bool> callback) { callback(false); }
		}

		/// <summary>
		/// The price that the stand-in's store gives every product.
		/// </summary>
		public static string Price = "$0.99";

		static bool sbApproved;

		/// <summary>
		/// For tests only: the next purchase is paid.
		/// </summary>
		public static void ApproveNextPurchase() { sbApproved = true; }

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store { mListener = listener, products = builder.mProducts };
			// OnInitialized runs before Initialize returns, while Unity calls it later once the
			// store answers. Initialization never fails here.
			listener.OnInitialized(store, store);
		}
	}
}
