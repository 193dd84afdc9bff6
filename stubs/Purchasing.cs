// Stand-in for UnityEngine.Purchasing (Unity IAP): the reasons that the store gives for a failure.
namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason
    {
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
    }
}
