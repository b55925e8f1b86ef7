/*
 * Public contract for in-app purchase ads: it exposes the product id of the item on offer and lets
 * the app report how the purchase ended.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes custom in-app purchase ads that let users buy something within the ad.
    /// Please contact your account representative for additional information before
    /// using custom in-app purchase ads.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the productId for the item.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the result of the purchase.
        /// </summary>
        /// <param name="resolution">Resolution of the purchase
        /// whether it was executed, failed, or canceled by the user.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    /// Values passed to RecordResolution; InvalidProduct is its own result, separate from Failure
    /// and Cancelled.
    /// </summary>
    public enum PurchaseResolutionType{
            Failure,
            Success,
            Cancelled,
            InvalidProduct
    }
}
