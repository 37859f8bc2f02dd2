using System;

namespace ThirdSdk
{
    /// <summary>
    /// One subscription record from the store; ExpireDate is UTC.
    /// </summary>
    public class PurchaseSubscriptData
    {
        public string ProductId { get; set; }
        public DateTime ExpireDate { get; set; }
        public bool IsFree { get; set; }
        public bool IsCancelled { get; set; }
    }
}
