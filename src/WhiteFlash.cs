/*
 * Shows this object's renderer for about 0.05 seconds per flash, or hides it at once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Creates a white flash effect.
/// </summary>
public class WhiteFlash : MonoBehaviour
{
    public void Flash()
	{
		// Each call starts a separate coroutine, so an earlier flash ending can hide a newer one
		// early.
		StartCoroutine(CorFlash());
	}

	public void Deactivate()
	{
		renderer.enabled = false;
	}

	IEnumerator CorFlash()
	{
		renderer.enabled = true;
		yield return new WaitForSeconds(0.05f);
		renderer.enabled = false;
	}
}
