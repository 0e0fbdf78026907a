// Stand-in for UnityEngine.Purchasing (Unity IAP): no store here; a purchase ends in OnPurchaseFailed (PaymentDeclined) unless a test sets StandardPurchasingModule.TestPays.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable
	}

	public enum PurchaseFailureReason
	{
		ProductUnavailable,
		PaymentDeclined
	}

	public enum PurchaseProcessingResult
	{
		Complete
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id)
		{
			this.id = id;
		}

		public string id { get; private set; }
	}

	public class Product
	{
		public Product(ProductDefinition definition)
		{
			this.definition = definition;
		}

		public ProductDefinition definition { get; private set; }
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; private set; }
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);

		void OnInitializeFailed(InitializationFailureReason error);

		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public class StandardPurchasingModule
	{
		public static bool TestPays;

		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance()
		{
			return instance;
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id));
			return this;
		}
	}

	public abstract class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// OnInitialized is called at once, before Initialize returns, whereas Unity IAP
			// reports initialization later from the store.
			listener.OnInitialized(new StoreController(listener, builder.products), new ExtensionProvider());
		}

		sealed class ExtensionProvider : IExtensionProvider
		{
		}

		sealed class StoreController : IStoreController
		{
			readonly IStoreListener listener;
			readonly Dictionary<string, Product> products = new Dictionary<string, Product>();

			public StoreController(IStoreListener listener, List<ProductDefinition> definitions)
			{
				this.listener = listener;
				foreach (ProductDefinition definition in definitions)
				{
					products[definition.id] = new Product(definition);
				}
			}

			public void InitiatePurchase(string productId)
			{
				Product product;
				if (!products.TryGetValue(productId, out product))
				{
					listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
				}
				else if (StandardPurchasingModule.TestPays)
				{
					// ProcessPurchase runs inside InitiatePurchase and its result is ignored, so
					// no purchase is ever left pending.
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				}
				else
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}
		}
	}
}
