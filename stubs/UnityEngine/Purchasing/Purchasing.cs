// Stand-in for Unity IAP (UnityEngine.Purchasing), the app store's billing: a store that answers
// unpaid. Products have no receipt and a purchase fails with PaymentDeclined, unless a test's own
// call has set StandInStore.Paid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public static class StandInStore
	{
		/// <summary> Only a test's own call may set it: then purchases go through with a receipt. </summary>
		public static bool Paid { get; set; }

		/// <summary> The store's price of every product. </summary>
		internal const string Price = "$2.99";
	}


	public enum ProductType
	{
		Subscription,
	}


	public enum PurchaseProcessingResult
	{
		Complete,
	}


	public enum PurchaseFailureReason
	{
		PaymentDeclined,
	}


	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
	}


	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}


	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}


	public interface IPurchasingModule
	{
	}


	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}


	/// <summary> Store-specific ids of a product, by store name. </summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		private readonly Dictionary<string, string> ids = new Dictionary<string, string>();

		public void Add(string id, string store)
		{
			ids[store] = id;
		}

		internal string For(string store)
		{
			return ids.TryGetValue(store, out string id) ? id : null;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return ids.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}


	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(IPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			// The product type is ignored and the Google Play id is used on every platform, while
			// Unity IAP uses the id of the store in use.
			products.Add(new Product(new ProductDefinition(id, storeIDs.For(GooglePlay.Name) ?? id)));
			return this;
		}
	}


	public class ProductDefinition
	{
		public string id { get; }
		public string storeSpecificId { get; }

		public ProductDefinition(string id, string storeSpecificId)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
		}
	}


	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }
	}


	public class Product
	{
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; } = new ProductMetadata { localizedPriceString = StandInStore.Price };
		/// <summary>
		/// This is always true, while Unity IAP sets it from the store's answer.
		/// </summary>
		public bool availableToPurchase => true;
		public string receipt { get; internal set; }

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
		}
	}


	public class ProductCollection
	{
		private readonly List<Product> products;

		internal ProductCollection(List<Product> products)
		{
			this.products = products;
		}

		public Product WithID(string id)
		{
			return products.FirstOrDefault(p => p.definition.id == id);
		}
	}


	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }

		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}


	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}


	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}


	public interface IStoreExtension
	{
	}


	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}


	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}


	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener, builder.products);
			foreach (Product product in builder.products.Where(p => StandInStore.Paid))
			{
				product.receipt = store.Receipt(product);
			}
			// The listener hears at once, inside Initialize, and OnInitializeFailed is never
			// called, while Unity IAP reports initialization asynchronously.
			listener.OnInitialized(store, store);
		}

		private class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			private readonly IStoreListener listener;

			public ProductCollection products { get; }

			public Store(IStoreListener listener, List<Product> products)
			{
				this.listener = listener;
				this.products = new ProductCollection(products);
			}

			public string Receipt(Product product)
			{
				return "{\"Store\":\"StandInStore\",\"Payload\":\"" + product.definition.storeSpecificId + "\"}";
			}

			public void InitiatePurchase(Product product)
			{
				if (!StandInStore.Paid)
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				product.receipt = Receipt(product);
				listener.ProcessPurchase(new PurchaseEventArgs(product));
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				return this is T extension ? extension : default(T);
			}

			/// <summary> The unpaid store has nothing to restore. </summary>
			public void RestoreTransactions(Action<bool> callback)
			{
				// No purchase is handed again to ProcessPurchase, even when Paid, while Unity IAP
				// delivers restored Apple purchases through ProcessPurchase.
				callback(StandInStore.Paid);
			}
		}
	}
}
