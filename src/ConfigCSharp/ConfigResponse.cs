/*
 * Persists game config JSON encrypted on disk and passes it to each game system's parser.
 * WriteDataIntoText encrypts the text with RijndaleEnc under a fixed key, replaces ServerData.txt,
 * then calls ReadDataFromText. That method decrypts the file, stores the text in Global.gameData
 * and runs the parsers in a fixed order. Each step appends a marker to
 * ServerDataHandler.reachedCounter, so the last marker shows where a failure stopped. OnException
 * stores the error text and starts the offline game data load.
 */
using System;
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ConfigCSharp
{
    public class ConfigResponse
    {
        public static readonly string SaveFile = "ServerData.txt";
        public static readonly string JsonEncryptionKey = "YOUR_JSON_ENCRYPTION_KEY";

        private string SecretKey;
        private string filename;
        private string result = string.Empty;
        public bool initFlurryAnalytics = true;


        public ConfigResponse()
        {
        }

        public void OnSuccess(object obj)
        {
            result = obj.ToString();
        }

        public void WriteDataIntoText(string fileData)
        {
            filename = Path.Combine(Application.persistentDataPath, SaveFile);

            RijndaleEnc rijndaleEnc = new RijndaleEnc();


            byte[] encryptedBytes = rijndaleEnc.Encrypt(fileData, JsonEncryptionKey);


            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
            File.WriteAllBytes(filename, encryptedBytes);

            ReadDataFromText();


        }

        public void ReadDataFromText()
        {
            filename = Path.Combine(Application.persistentDataPath, SaveFile);
            RijndaleEnc rijndaleEnc = new RijndaleEnc();


            // Reading and decrypting happen outside the try, so a missing file or a decrypt
            // failure reaches the caller instead of being caught.
            byte[] fileContents = File.ReadAllBytes(filename);
            // This local shadows the result field, which stays unchanged.
            string result = rijndaleEnc.Decrypt(fileContents, JsonEncryptionKey);

            try
            {
                ServerDataHandler.reachedCounter += "23 ";


                
                ServerDataHandler.reachedCounter += "24 ";
                string responseHeader = result;
                ServerDataHandler.reachedCounter += "25 ";
                ServerDataHandler.reachedCounter += "26 ";

                ParseGameDataResult(responseHeader);

                ServerDataHandler.reachedCounter += "27 ";

                // Set only when every parser finishes without throwing.
                ServerDataHandler.progressCounter = 0.1f;

            }
            catch (System.Exception)
            {

                // Any parser exception is swallowed and marked with "EXEC".
                ServerDataHandler.reachedCounter += "EXEC ";
            }
        }

        public void ParseGameDataResult(string jsonString)
        {
            // Every parser reads the same stored string; if one throws, the later parsers are
            // skipped. For example, a counter ending "300 EXEC " means ParseIAPData failed.
            Global.gameData = jsonString;
            ServerDataHandler.reachedCounter += "100 ";
            UpgradeManager.ParseUpgradeData(Global.gameData);

            ServerDataHandler.reachedCounter += "200 ";
            DailyRewardSystem.ParseDailyRewardData(Global.gameData);

            ServerDataHandler.reachedCounter += "300 ";
            FacebookIAP.ParseIAPData(Global.gameData);

            ServerDataHandler.reachedCounter += "400 ";
            Products.ParseProductDetails(Global.gameData);

            ServerDataHandler.reachedCounter += "500 ";
            Ingredients.ParseIngredientDetails(Global.gameData);

            ServerDataHandler.reachedCounter += "600 ";
            CustomAchievementsManager.ParseAchievementData(Global.gameData);

            ServerDataHandler.reachedCounter += "700 ";
            MissionSystemManager.ParseMissionData(Global.gameData);

            ServerDataHandler.reachedCounter += "800 ";
            FryingPanDetails.ParseDishBurnTime(Global.gameData);

            ServerDataHandler.reachedCounter += "900 ";
            PlayerExperience.ParseRefillCost(Global.gameData);
        }

        public void OnException(Exception e)
        {
            result = e.ToString();
            ServerDataHandler.instance.CallLoadOfflineGameData();
        }

        public string getResult()
        {
            return result;
        }


        private static string GenerateKey()
        {
            System.Security.Cryptography.DESCryptoServiceProvider desCrypto = (DESCryptoServiceProvider)DESCryptoServiceProvider.Create();
            // Makes a random DES key and returns its bytes decoded as ASCII text.
            return ASCIIEncoding.ASCII.GetString(desCrypto.Key);
        }
    }
}
