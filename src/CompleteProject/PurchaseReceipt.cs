namespace CompleteProject
{
   /// <summary>
   /// The store receipt of a purchase (Unity IAP's receipt JSON): the store name and its payload.
   /// </summary>
   [System.Serializable]
   public class SetResponseReciept
   {
      public string Store;
      public string Payload;
   }

   /// <summary>
   /// Google Play's payload inside the receipt: the purchase JSON and its signature.
   /// </summary>
   [System.Serializable]
   public class SetResponsePayload
   {
      public string json;
      public string signature;
   }

   /// <summary>
   /// Google Play's purchase JSON.
   /// </summary>
   [System.Serializable]
   public class SetResponseJSON
   {
      public string orderId;
      public string productId;
      public string purchaseToken;
   }
}
