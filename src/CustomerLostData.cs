/*
 * Holds one key and one value string pair, both readable and writable through properties.
 */
using UnityEngine;

public class CustomerLostData {
	private string key;
	private string value;


	public CustomerLostData(string key, string value){

		this.key = key;
		this.value = value;

		}

	public string Key{

		get{ 
			return key;
		}set{
			key=value;
			}
		}
	public string Value{

		get{ 
			return value;
		}set{
			this.value = value;
		}
	}

}
