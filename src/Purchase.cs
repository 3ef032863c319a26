namespace SampleServerCommunicationClient.Bo
{
    // The purchase data Google Play returns with a purchase.
    public class Purchase
    {
        public string orderId;
        public string productId;
        public int purchaseState;
    }
}
