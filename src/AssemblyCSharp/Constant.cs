/*
 * Holds settings for a backend config lookup and picks an ad config document ID from the device
 * country code, which a Java method reports.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class Constant
    {
        public string apiKey = "YOUR_API_KEY";
        public string secretKey = "YOUR_SECRET_KEY";
        public string gameName = "FoodTruckChef";
        public string collectionName = "ConfigData";
        public string dbName = "GAMEBALANCESHEETS";
        public string configDocId = "57e90e97e4b051425ea7ddd7";

        public string adConfigDocId
        {
            get
            {

                var code = GetCountryCode();
                // Codes are matched in lowercase 2- and 3-letter forms only, so "IN" or a null
                // code falls through to the second ID.
                if (code == "bd" || code == "bgd" || code == "bt" || code == "btn" || code == "in" || code == "ind" || code == "mv" || code == "mdv" || code == "pk" || code == "pak" || code == "np" || code == "npl" || code == "lk" || code == "lka")
                {
                    return "578e21bae4b00ec723e0c91d"; //India Advertisement ID
                }
                else
                {
                    return "57b58b90e4b03ef8099040b4"; //Demographics
                }

            }
        }

        /// <summary>
        /// Android-only, and the Java call is repeated each time adConfigDocId is read.
        /// </summary>
        private static string GetCountryCode()
        {
            AndroidJavaClass nativeClass = new AndroidJavaClass("com.solvalor.android.AndroidNative");
            return nativeClass.CallStatic<string>("getCountryCode");
        }
    }
}
