/*
 * A Unity component that persists across scene loads and offers static helpers which turn strings,
 * ints, floats and bools into encrypted strings and back, by calling the generic Encrypt and
 * Decrypt with AesManaged. On Awake the first instance becomes the singleton, the inspector
 * defaults are copied once into a static copy, and CheckData runs. CheckData compares two
 * encrypted PlayerPrefs entries with GameManager.TC and TG. On first launch it seeds them; on
 * later launches it records any mismatch in the persisted isModPlayer flag.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

[System.Serializable]
public class DefaultValue
{
    public int coins;
    public int gems;
    public int playerXP;
    public int playerLevel;
}
public partial class AESEncryption : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake, or found lazily by the instance getter.
	/// </summary>
	static AESEncryption _instance;

	[HideInInspector]
	public string password;
	[HideInInspector]
	public string _hash;
	[HideInInspector]
	public string _salt;
	[HideInInspector]
	public string _vector;

	[HideInInspector]
	public DefaultValue defalutValue;

	/// <summary>
	/// Static, so it is filled from whichever instance wakes first; defaults on later instances are
	/// ignored.
	/// </summary>
	public static DefaultValue defalutValue1;

	public static AESEncryption instance{
		get{
			// If no Awake has run yet, the getter searches the loaded scenes and can still return
			// null when no such component exists.
			if(_instance == null)
				_instance = FindObjectOfType<AESEncryption>();
			return _instance;
		}
	}

	static int _iterations = 2;
	static int _keySize = 256;



    string encryptData;
	string decryptData;

	void Awake(){
		// A later instance does not replace the singleton but still runs CheckData and
		// DontDestroyOnLoad.
		if(_instance == null)
			_instance = this;

		if(defalutValue1 == null)
		{
			defalutValue1 = new DefaultValue();

			defalutValue1.coins = defalutValue.coins;

			defalutValue1.gems = defalutValue.gems;

			defalutValue1.playerXP = defalutValue.playerXP;

			defalutValue1.playerLevel = defalutValue.playerLevel;
		}

		CheckData();

		DontDestroyOnLoad(gameObject);
    }


    public static string EncryptString(string value){
		return Encrypt<AesManaged>(value);
	}

	public static string DecryptString(string value){
		// Only the empty string short-circuits; null is not equal to string.Empty, so it goes on
		// to Decrypt.
		if(value == string.Empty)
			return string.Empty;
		return Decrypt<AesManaged>(value);
	}

    public static string EncryptInt(int value){
		return Encrypt<AesManaged>(value.ToString());
	}

	public static int DecryptInt(string value){
		if(value == string.Empty)
			return 0;
		
		string decryptValue=Decrypt<AesManaged>(value);

		// int.Parse throws if the decrypted text is not an integer, e.g. "42" gives 42 but "4x"
		// throws.
		return decryptValue == string.Empty ? 0 : int.Parse(decryptValue);
	}

	public static string EncryptFloat(float value){
		// ToString here and float.Parse below both use the current culture, so the round trip
		// relies on the same decimal separator at both ends.
		return Encrypt<AesManaged>(value.ToString());
	}

	public static float DecryptFloat(string value){
		if(value == string.Empty)
			return 0;
		
		string decryptValue=Decrypt<AesManaged>(value);

		return decryptValue == string.Empty ? 0 : float.Parse(decryptValue);
	}

	public static string EncryptBool(bool value){
		return Encrypt<AesManaged>(value.ToString());
	}

	public static bool DecryptBool(string value){
		if(value == string.Empty)
			return false;
		
		string decryptValue=Decrypt<AesManaged>(value);

		// bool.Parse accepts the "True"/"False" text written by EncryptBool.
		return decryptValue == string.Empty ? false : bool.Parse(decryptValue);
	}

    void CheckData()
    {
        // Both entries empty means first launch, so the current totals are stored as the
        // reference.
        if(String.IsNullOrEmpty(SGD1) && String.IsNullOrEmpty(SGD2))
        {
           if(String.IsNullOrEmpty(SGD1)){

				SGD1 = EncryptString(GameManager.TC.ToString());
			}

			if(String.IsNullOrEmpty(SGD2)){

				SGD2 = EncryptString(GameManager.TG.ToString());
			}

			string CC = DecryptString(SGD1);
			CC = DecryptString(SGD2);
        }   
        else
        {
            // If only one entry is empty, its decrypted value is empty, cannot equal the total,
            // and the flag is set.
            string CC = DecryptString(SGD1);
            string CG = DecryptString(SGD2);

            string TC = GameManager.TC.ToString();
            string TG = GameManager.TG.ToString();

            // Both totals must match. For example, a stored TC of 100 with GameManager.TC now 150
            // sets isModPlayer to true.
            if(TC.Equals(CC) && TG.Equals(CG))
            {
               isModPlayer = false;
            }
            else
            {
                isModPlayer = true;
            }
        }
    }

    public static bool isModPlayer
    {
        get{return PlayerPrefsX.GetBool("isModPlayer" ,false);}
        set{PlayerPrefsX.SetBool("isModPlayer",value);}
    }

    public static string SGD1
    {
        get{return PlayerPrefs.GetString("SGD1",string.Empty);}
        set{PlayerPrefs.SetString("SGD1",value);}
    }

    public static string SGD2
    {
        get{return PlayerPrefs.GetString("SGD2",string.Empty);}
        set{PlayerPrefs.SetString("SGD2",value);}
    }

    public static string SGD3
    {
        get{return PlayerPrefs.GetString("SGD3",string.Empty);}
        set{PlayerPrefs.SetString("SGD3",value);}
    }
}
