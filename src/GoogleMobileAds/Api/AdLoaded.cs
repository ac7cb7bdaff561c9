/*
 * Public ad API types: banner placement and gender enums, the native ad kind, and in-app purchase
 * interfaces through which a processor gets a purchase or a finished result and reports back on
 * it.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        /// <summary>
        /// Top is pinned to 0, so the others count up from 1 in the order written.
        /// </summary>
        Top = 0, Bottom, TopLeft, TopRight, BottomLeft, BottomRight
    }

    public enum Gender
    {
        Unknown = 0, Male = 1, Female = 2
    };

    public enum NativeAdType
    {
        CustomTemplate
    };

    public enum PurchaseResolutionType
    {
        Failure, Success, Cancelled, InvalidProduct
    };

    public interface ICustomInAppPurchase
    {
        string ProductId { get; }

        void RecordResolution(PurchaseResolutionType resolution);
    }

    public interface ICustomInAppPurchaseProcessor
    {
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    public interface IDefaultInAppPurchaseProcessor
    {
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);
        string AndroidPublicKey { get; }

    }

    public interface IInAppPurchaseResult
    {
        string ProductId { get; }

        void FinishPurchase();
    }
}
