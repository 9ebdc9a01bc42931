namespace GoogleMobileAds.Api
{
    // PurchaseResolutionType provides for reporting back on the disposition of an in-app
    // purchase.
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Failure is first, so an unset PurchaseResolutionType reads as Failure.
        /// </summary>
        Failure,

        Success,

        Cancelled,

        InvalidProduct
    }
}
