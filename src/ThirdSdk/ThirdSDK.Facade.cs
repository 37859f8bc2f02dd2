using System.Collections.Generic;
using Billing;

namespace ThirdSdk
{
    /// <summary>
    /// Facade over the native store SDK: store country, product prices and subscriptions. (The file
    /// is not named ThirdSDK.cs: the compiler takes ThirdSdk.cs beside it for the same file.)
    /// </summary>
    public class ThirdSDK
    {
        private static readonly ThirdSDK _inst = new ThirdSDK();

        public static ThirdSDK inst
        {
            get { return _inst; }
        }

        private ThirdSDK()
        {
        }

        /// <summary>
        /// ISO country code of the store account, e.g. "CN" or "US".
        /// </summary>
        public string GetCurFixedCountryCode()
        {
            return StoreClient.countryCode;
        }

        /// <summary>
        /// Null when the store has no price for the product.
        /// </summary>
        public IapPriceDetailInfo GetIapPriceDetailInfo(string productId)
        {
            ProductPrice p = StoreClient.GetPrice(productId);
            return p == null ? null : new IapPriceDetailInfo { Price = p.price };
        }

        /// <summary>
        /// The store account's subscription records.
        /// </summary>
        public List<PurchaseSubscriptData> QuerySubscriptions()
        {
            return StoreClient.QuerySubscriptions().ConvertAll(s => new PurchaseSubscriptData
            {
                ProductId = s.productId, ExpireDate = s.expireDate, IsFree = s.isFree, IsCancelled = s.isCancelled
            });
        }
    }
}
