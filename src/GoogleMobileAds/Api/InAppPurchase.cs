/*
 * Declares in-app purchase contracts. A custom purchase exposes its product id and takes its
 * outcome through RecordResolution. A custom processor handles such purchases, while a default
 * processor takes completed results, checks SKUs and supplies an Android public key.
 */
namespace GoogleMobileAds.Api
{
    // ICustomInAppPurchase is an object representing the metadata associated with a custom
    // in-app purchase product.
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
