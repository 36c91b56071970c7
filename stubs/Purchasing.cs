// Stand-in for Unity IAP (not Unity's code): a store that knows the products it was configured with and
// never takes money. Every purchase fails as unpaid; only a test's own call to PagaLaSiguiente pays one.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum InitializationFailureReason { PurchasingUnavailable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PaymentDeclined }

	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args);
		void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase (Product product);
	}

	public interface IStoreExtension { }
	public interface IExtensionProvider { T GetExtension<T> () where T : IStoreExtension; }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions (Action<bool> callback); }
	public interface IGooglePlayConfiguration { void SetPublicKey (string key); }

	public class ProductDefinition { public string id, storeSpecificId; }
	public class Product { public ProductDefinition definition; public bool availableToPurchase; }
	public class PurchaseEventArgs { public Product purchasedProduct; }

	public class ProductCollection
	{
		internal readonly List<Product> todos = new List<Product> ();
		public Product WithID (string id) { return todos.Find (p => p.definition.id == id); }
	}

	public class StandardPurchasingModule { public static StandardPurchasingModule Instance () { return new StandardPurchasingModule (); } }

	public class ConfigurationBuilder : IGooglePlayConfiguration
	{
		internal readonly ProductCollection productos = new ProductCollection ();
		internal string clave;

		public static ConfigurationBuilder Instance (StandardPurchasingModule module) { return new ConfigurationBuilder (); }
		public T Configure<T> () where T : class { return this as T; }
		public void SetPublicKey (string key) { clave = key; }

		public ConfigurationBuilder AddProduct (string id, ProductType type)
		{
			productos.todos.Add (new Product { definition = new ProductDefinition { id = id, storeSpecificId = id }, availableToPurchase = true });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static bool pagar;

		// solo para los tests: la siguiente compra se paga
		public static void PagaLaSiguiente () { pagar = true; }

		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder)
		{
			Debug.Log ("UnityPurchasing: " + builder.productos.todos.Count + " products, key '" + builder.clave + "'");
			Tienda tienda = new Tienda { oyente = listener, products = builder.productos };
			listener.OnInitialized (tienda, tienda);
		}

		class Tienda : IStoreController, IExtensionProvider, IAppleExtensions
		{
			public IStoreListener oyente;
			public ProductCollection products { get; set; }
			public T GetExtension<T> () where T : IStoreExtension { return (T)(object)this; }
			public void RestoreTransactions (Action<bool> callback) { callback (false); }

			public void InitiatePurchase (Product product)
			{
				bool pagada = pagar;
				pagar = false;
				if (pagada) oyente.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = product });
				else oyente.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
