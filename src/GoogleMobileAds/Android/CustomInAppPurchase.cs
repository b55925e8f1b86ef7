/*
 * Wraps an Android Java purchase object so managed code can read its product ID and report how the
 * purchase was resolved. Each call goes straight to the Java object by method name.
 */
namespace GoogleMobileAds.Android
{
    using GoogleMobileAds.Api;
    using UnityEngine;

    /// <summary>
    /// Platform specific custom InApp purchase handler.
    /// </summary>
    internal class CustomInAppPurchase : ICustomInAppPurchase
    {
        private AndroidJavaObject purchase;

        public CustomInAppPurchase(AndroidJavaObject purchase)
        {
            this.purchase = purchase;
        }

        public string ProductId
        {
            get
            {
                return this.purchase.Call<string>("getProductId");
            }
        }

        public void RecordResolution(PurchaseResolutionType resolution)
        {
            // The resolution is passed to Java as its integer value.
            this.purchase.Call("recordResolution", (int)resolution);
        }
    }
}
