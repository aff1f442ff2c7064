/*
 * Flies an ingredient into the juice maker, then restores its transform and starts the maker with
 * that ingredient's id. It also eases a dragged object back to its destination before running the
 * mouse-up handler, and forwards a mission event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class BubbleTeaKitchenManager : MonoBehaviour
{
	public static int selectedSlab = -1;

	public static float[] increaseWaitingTime   = { 0f, 10f, 15f };
	public static bool   ingredientSetOnPlate   = false;
	private static bool  istapOnBobaSteamer     = false;
	private static int   Index                  = 0;
	public static float  bobaSteamerTimer       = 0;
	public static float  targetBobaSteamer      = 0;
	public static float  bobatimerForLight      = 0.0f;

	/// <summary>
	/// Position and scale are saved first so the hidden object can be reused from its starting
	/// point. The two blended moves overlap (0.6s right and up, 0.3s left), so the path curves
	/// before the 0.2s shrink.
	/// </summary>
	IEnumerator AnimnateInregrdientPicker (Transform ingriedient, int id)
	{
		Vector3 defailtpos = ingriedient.localPosition;
		Vector3 localscaledefault = ingriedient.localScale;
		yield return new WaitForSeconds (0f);      
		ingriedient.gameObject.SetActive (true);
		ingriedient.DOBlendableLocalMoveBy (new Vector3 (3.3f, 2.5f,0), 0.6f);
		ingriedient.DOBlendableLocalMoveBy (new Vector3 (-3f, 0,0), 0.3f).SetLoops (1, LoopType.Incremental);
		yield return new WaitForSeconds (0.4f);
		ingriedient.DOScale (new Vector3 (0.00f, 0.00f, 0.00f), 0.2f);
		ingriedient.DOLocalMoveY(0.3f,0.2f);
		yield return new WaitForSeconds (0.2f);
		// Tweens are killed before the transform is restored, so a running tween cannot overwrite
		// the reset values.
		DOTween.Kill (ingriedient);
		ingriedient.gameObject.SetActive (false);
		ingriedient.localScale = localscaledefault;
		ingriedient.localPosition = defailtpos;
		JuiceMaker.instance.StartJuicemaker (id);
		StopCoroutine (AnimnateInregrdientPicker (ingriedient, id));
	}

	IEnumerator TraverseBack ()
	{
		if (selectedObject != null)
		{
			// Stops within 0.2 units of the target rather than exactly on it. Each frame moves at
			// most traverseBackSpeed × deltaTime.
			while (Vector2.Distance (selectedObject.transform.position, destinationPos) > 0.2f)
			{
				selectedObject.transform.position = Vector2.MoveTowards (selectedObject.transform.position, destinationPos, Time.deltaTime * Global.traverseBackSpeed);
				yield return new WaitForEndOfFrame ();
			}
			OnMouseUpCustom1 ();
		}
	}

	void Serve3BubbleTeasOfAnyFlavourIn5Seconds ()
	{
		MissionSystemManager.instance.Serve3BubbleTeasOfAnyFlavourIn5Seconds ();
	}
}
