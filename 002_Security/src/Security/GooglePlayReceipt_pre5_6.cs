namespace UnityEngine.Purchasing.Security {
    /// <summary>
    /// The Google Play PurchaseState constants.
    /// </summary>
    public enum GooglePurchaseState {
        Purchased = 0,
        Cancelled = 1,
        Refunded = 2,
        /// <summary>
        /// No member has value 3, so casting 3 gives an unnamed value.
        /// </summary>
        Deferred = 4
    }
}
