/*
 * Stores ad configuration text in ServerDataForAd.txt under the persistent data path and reads it
 * back for parsing. WriteAdDataIntoText overwrites the file, then calls ReadDataFromText.
 * ReadDataFromText first seeds the file from a bundled resource when ServerDataHandler reports it
 * missing, then reads the whole file and passes it to ParseAdConfigData. OnException stores the
 * error text and starts ServerDataHandler's offline ad config load.
 */
using System;
using UnityEngine;
using ConfigCSharp;
using System.IO;

namespace AdAssemblyCSharp
{
	public class AdConfigResponse
	{
		private string result = string.Empty;

		
		public AdConfigResponse ()
		{
		}

		public void OnSuccess (object obj)
		{
			result = obj.ToString ();
		}

		public void WriteAdDataIntoText (string fileData)
		{
			var filename = Application.persistentDataPath + "/ServerDataForAd.txt";
			StreamWriter sw = new StreamWriter (filename);
			sw.WriteLine (fileData);
			sw.Close ();
			
			ReadDataFromText();
			
		}

		public void ReadDataFromText ()
		{
			// When the handler reports no saved file, the bundled Resources text asset is written
			// out first so the read below has a file to open.
			if (!ServerDataHandler.instance.IsFileExists ("ServerDataForAd")) {
				TextAsset textAsset = Resources.Load ("ServerDataForAd") as TextAsset;
				
				if(textAsset == null){
					textAsset = Resources.Load ("ServerDataForAd") as TextAsset;
				}
				
				StreamWriter sw = new StreamWriter (Application.persistentDataPath + "/ServerDataForAd.txt");
				sw.WriteLine (textAsset.text);
				sw.Close ();
			}
			// A read or parse exception is swallowed here, so the caller gets no signal and result
			// keeps its previous value.
			try
			{
				StreamReader sr = new StreamReader (Application.persistentDataPath + "/ServerDataForAd.txt");
				
				string responseHeader = sr.ReadToEnd ();
				sr.Close ();
				
				ParseAdConfigData (responseHeader);
			} catch (Exception) {
			}
		}

		public void ParseAdConfigData (string jsonString)
		{
			var N = MiniJSON.Json.Deserialize (jsonString) as System.Collections.Generic.Dictionary<string, object>;
			
			
			
		}

		public void OnException (Exception e)
		{
			result = e.ToString ();

		    ServerDataHandler.instance.CallLoadOfflineAdConfig();
		}

		public string getResult ()
		{
			return result;
		}
	}
}
