/*
 * Loops a simple animation on targetObject for as long as this component runs. The animation is
 * either a pulse that scales x and y between scaleDownTo.x and scaleUpTo.x, or a blink that
 * toggles the object's active state every enableDisableTime seconds. Start picks the mode from
 * animationType, and each coroutine starts the next one when it finishes.
 */
using UnityEngine;
using System.Collections;

public class ButtonAnimator : MonoBehaviour
{
	public AnimationType animationType;
	public Transform targetObject;
	public Vector3 scaleUpTo;
	public float scaleFactor;
	public Vector3 scaleDownTo;
	public float enableDisableTime;

	void Start ()
	{
		if (animationType == AnimationType.ScaleAnimation) {
			StartCoroutine (ScaleDownObject ());
		} else {
			StartCoroutine (EnableDisableObject (false));
		}
	}

	/// <summary>
	/// Each run waits enableDisableTime seconds, sets the active state, then restarts itself with
	/// the opposite value, so the target blinks forever; the first step from Start hides it.
	/// </summary>
	IEnumerator EnableDisableObject (bool isEnable)
	{
		yield return new WaitForSeconds (enableDisableTime);
		targetObject.gameObject.SetActive (isEnable);
		StartCoroutine (EnableDisableObject (!isEnable));
	}

	IEnumerator ScaleUpObject ()
	{
		// Grows x and y by scaleFactor per second while only x is tested and z stays unchanged, so
		// scaleFactor must be positive for the loop to end; e.g. 0.5 at 50 fps adds 0.01 per
		// frame.
		while (targetObject.localScale.x <= scaleUpTo.x) {
			targetObject.localScale = new Vector3 (targetObject.localScale.x + scaleFactor * Time.deltaTime,
				targetObject.localScale.y + scaleFactor * Time.deltaTime, targetObject.localScale.z);
			yield return new WaitForEndOfFrame ();
		}
		// Hands off to ScaleDownObject, which hands back here, giving an endless pulse.
		StartCoroutine (ScaleDownObject ());
	}

	IEnumerator ScaleDownObject ()
	{
		while (targetObject.localScale.x >= scaleDownTo.x) {
			targetObject.localScale = new Vector3 (targetObject.localScale.x - scaleFactor * Time.deltaTime,
				targetObject.localScale.y - scaleFactor * Time.deltaTime, targetObject.localScale.z);
			yield return new WaitForEndOfFrame ();
		}
		StartCoroutine (ScaleUpObject ());
	}
}
