// Stands in for the VMAX ads plug-in's VmaxAdManager. There is no ad network here: InititalizeVmax
// (the plug-in's spelling) only records that it was asked for and logs it; no ad is ever ready.
using UnityEngine;

public class VmaxAdManager
{
	public static readonly VmaxAdManager instance = new VmaxAdManager();

	public bool Initialized { get; private set; }

	public void InititalizeVmax()
	{
		Initialized = true;
		Debug.Log("[VMAX stand-in] initialised: no ads");
	}
}
