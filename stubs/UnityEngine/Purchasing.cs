// Stand-in for Unity IAP (UnityEngine.Purchasing) and the app store behind it. It answers unpaid:
// every purchase fails, unless a test's own call to Store.PayNext readied a paid purchase.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public class ProductDefinition
	{
		public ProductDefinition(string id) { this.id = id; }
		public string id { get; private set; }
	}

	public class Product
	{
		public Product(string id) { definition = new ProductDefinition(id); }
		public ProductDefinition definition { get; private set; }
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product product) { purchasedProduct = product; }
		public Product purchasedProduct { get; private set; }
	}

	public static class Store
	{
		static readonly HashSet<string> products = new HashSet<string>();
		static readonly List<string> paid = new List<string>();

		/// <summary>False makes the store unavailable (a test's own setting).</summary>
		public static bool Available = true;

		public static bool Initialize(IEnumerable<string> productIds)
		{
			if (!Available)
				return false;
			products.UnionWith(productIds);
			return true;
		}

		/// <summary>Readies one paid purchase of the product: for a test's own call only.</summary>
		public static void PayNext(string productId) { paid.Add(productId); }

		public static void Purchase(string productId, Action<PurchaseEventArgs> onSuccess, Action<Product, PurchaseFailureReason> onFailed)
		{
			Product product = new Product(productId);
			if (!products.Contains(productId))
				onFailed(product, PurchaseFailureReason.ProductUnavailable);
			else if (paid.Remove(productId))
				onSuccess(new PurchaseEventArgs(product));
			else
				onFailed(product, PurchaseFailureReason.PaymentDeclined);
		}
	}
}
