// Stand-in for UnityEngine.Purchasing's enums: product types, failure reasons, processing results.
namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }

    public enum InitializationFailureReason { NoProductsAvailable }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum PurchaseProcessingResult { Complete }
}
