// Billing stand-in: a product as the store describes it, and the arguments of a paid purchase.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public readonly string id;
        public readonly string storeSpecificId;

        internal ProductDefinition(string id)
        {
            this.id = id;
            // Always the plain id here; real definitions can carry a separate store id.
            storeSpecificId = id;
        }
    }

    public class ProductMetadata
    {
        public readonly string localizedPriceString;

        internal ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }
    }

    public class Product
    {
        public readonly ProductDefinition definition;
        public readonly ProductMetadata metadata;
        public readonly bool availableToPurchase;

        internal Product(string id, string price)
        {
            definition = new ProductDefinition(id);
            // Available only when a price was given; the real store reports availability itself.
            availableToPurchase = price != null;
            metadata = new ProductMetadata(price ?? "");
        }
    }

    public class ProductCollection
    {
        private readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();

        internal void Add(Product product)
        {
            byId[product.definition.id] = product;
        }

        public Product WithID(string id)
        {
            Product product;
            return byId.TryGetValue(id, out product) ? product : null;
        }
    }

    public class PurchaseEventArgs
    {
        public readonly Product purchasedProduct;

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }
}
