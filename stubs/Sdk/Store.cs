// Stand-in for the app store SDK (subscriptions, in-app purchases, store country). It answers
// unpaid: no subscription and no purchase; only a test's own SetSubscriptionForTest adds one.
using System;
using System.Collections.Generic;

namespace Billing
{
    public class SubscriptionRecord
    {
        public string productId;
        /// <summary>UTC.</summary>
        public DateTime expireDate;
        public bool isFree;
        public bool isCancelled;
    }

    public class ProductPrice
    {
        public decimal price;
    }

    public static class StoreClient
    {
        // Prices of the game's subscriptions (IAPProductId.cs) by the last part of the product id, in
        // US dollars.
        static readonly Dictionary<string, decimal> _prices = new Dictionary<string, decimal>
        {
            { "weekcard01", 1.99m },
            { "monthcard01", 4.99m },
        };

        static readonly List<SubscriptionRecord> _subscriptions = new List<SubscriptionRecord>();

        /// <summary>The store account's country: GAME_COUNTRY, or "US".</summary>
        public static string countryCode
        {
            get
            {
                string c = Environment.GetEnvironmentVariable("GAME_COUNTRY");
                return string.IsNullOrEmpty(c) ? "US" : c.ToUpperInvariant();
            }
        }

        /// <summary>The price of a catalogue product, or null for an unknown id.</summary>
        public static ProductPrice GetPrice(string productId)
        {
            decimal p;
            if (productId == null || !_prices.TryGetValue(productId.Substring(productId.LastIndexOf('.') + 1), out p))
            {
                return null;
            }
            return new ProductPrice { price = p };
        }

        /// <summary>The account's subscription records (a copy); empty unless a test added one.</summary>
        public static List<SubscriptionRecord> QuerySubscriptions()
        {
            return new List<SubscriptionRecord>(_subscriptions);
        }

        /// <summary>Test only: records a subscription on the account.</summary>
        public static void SetSubscriptionForTest(string productId, DateTime expireUtc, bool isFree = false, bool isCancelled = false)
        {
            _subscriptions.RemoveAll(s => s.productId == productId);
            _subscriptions.Add(new SubscriptionRecord { productId = productId, expireDate = expireUtc, isFree = isFree, isCancelled = isCancelled });
        }

        /// <summary>Test only: removes every subscription record.</summary>
        public static void ClearSubscriptionsForTest()
        {
            _subscriptions.Clear();
        }
    }
}
