/*
 * Holds one product's store price as returned by ThirdSDK.
 */
namespace ThirdSdk
{
    public class IapPriceDetailInfo
    {
        public decimal Price { get; set; }
    }
}
