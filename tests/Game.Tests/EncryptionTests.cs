using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ConfigCSharp;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game's own encryption: the config cache (RijndaleEnc, through ConfigResponse) and the coin check (AESEncryption).</summary>
    public class EncryptionTests : EngineTest
    {
        static string ServerDataText { get { return ((TextAsset)Resources.Load("ServerData")).text; } }

        static string ConfigFile { get { return Path.Combine(Application.persistentDataPath, ConfigResponse.SaveFile); } }

        [Fact]
        public void ConfigCache_IsWrittenEncryptedAndReadBackIntoTheParsers()
        {
            ServerDataHandler.progressCounter = 0;
            new ConfigResponse().WriteDataIntoText(ServerDataText);

            Assert.DoesNotContain("Upgrades", Encoding.UTF8.GetString(File.ReadAllBytes(ConfigFile)));
            Assert.Equal(0.1f, ServerDataHandler.progressCounter); // set only once every parser has read the decrypted text
        }

        /// ReadDataFromText decrypts outside its try (a broken file throws to the caller) and parses inside it
        /// (a file that decrypts to wrong text leaves the trail mark "EXEC" and progressCounter unset).
        [Fact]
        public void ConfigCache_TamperedOrWrongKey_IsNeverTakenAsGameData()
        {
            var config = new ConfigResponse();
            config.WriteDataIntoText(ServerDataText);
            byte[] good = File.ReadAllBytes(ConfigFile);

            byte[] changed = (byte[])good.Clone();
            changed[0] ^= 0xFF; // the first IV byte: the text's first character '{' comes out changed
            File.WriteAllBytes(ConfigFile, changed);
            ServerDataHandler.progressCounter = 0;
            ServerDataHandler.reachedCounter = string.Empty;
            config.ReadDataFromText();
            Assert.Contains("EXEC", ServerDataHandler.reachedCounter);
            Assert.Equal(0f, ServerDataHandler.progressCounter);

            File.WriteAllBytes(ConfigFile, new ArraySegment<byte>(good, 0, good.Length - 1).ToArray());
            Assert.ThrowsAny<CryptographicException>(() => config.ReadDataFromText());

            string withOtherKey = null;
            try { withOtherKey = new RijndaleEnc().Decrypt(good, "another key"); }
            catch (CryptographicException) { }
            Assert.NotEqual(ServerDataText, withOtherKey);
        }

        static AESEncryption WakeAes(string password)
        {
            var go = new GameObject("AESEncryption");
            go.SetActive(false);
            var aes = go.AddComponent<AESEncryption>();
            aes.password = password;
            aes._hash = "SHA1";
            aes._salt = "s4lt-of-the-test";
            aes._vector = "0123456789abcdef";
            aes.defalutValue = new DefaultValue();
            go.SetActive(true);
            return aes;
        }

        /// The first wake seeds SGD1/SGD2 with the coins and gems encrypted; they read back only with the same key.
        [Fact]
        public void CoinCheck_SeedsEncryptedCopies_ThatDecryptOnlyWithTheSameKey()
        {
            GameManager.TC = 250;
            GameManager.TG = 7;
            WakeAes("test password");

            Assert.NotEqual("250", AESEncryption.SGD1);
            Assert.Equal(250, AESEncryption.DecryptInt(AESEncryption.SGD1));
            Assert.Equal(7, AESEncryption.DecryptInt(AESEncryption.SGD2));
            Assert.False(AESEncryption.isModPlayer);

            string sealedCoins = AESEncryption.SGD1;
            AESEncryption.instance.password = "another password";
            string withOtherKey = null;
            try { withOtherKey = AESEncryption.DecryptString(sealedCoins); }
            catch (CryptographicException) { }
            Assert.NotEqual("250", withOtherKey);
        }

        /// Each wake (a launch) compares the stored copies with the live coins and gems: coins and gems the game gives or
        /// takes keep their copies in step; coins changed beside them (in the saved data) mark a modded player.
        [Fact]
        public void CoinCheck_CoinsChangedBesideTheSealedCopy_MarkAModdedPlayer()
        {
            GameManager.TC = 250;
            GameManager.TG = 7;
            WakeAes("test password");

            GameManager.TC += 40;
            GameManager.TG -= 2;
            WakeAes("test password");
            Assert.False(AESEncryption.isModPlayer);

            PlayerPrefs.SetInt("TC", Global.Shuffle(99999));
            WakeAes("test password");
            Assert.True(AESEncryption.isModPlayer);

            PlayerPrefs.SetInt("TC", Global.Shuffle(290));
            WakeAes("test password");
            Assert.False(AESEncryption.isModPlayer);
        }
    }
}
