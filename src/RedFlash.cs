/*
 * Shows this object's renderer for a brief 0.05-second flash, and can hide it at once.
 */
using System.Collections;
using UnityEngine;

public class RedFlash : MonoBehaviour {
  public void Flash() {
    // Each call starts its own coroutine, so overlapping flashes can end early.
    StartCoroutine(CorFlash());
  }

  public void Deactivate() {
    renderer.enabled = false;
  }

  IEnumerator CorFlash() {
    renderer.enabled = true;
    yield return new WaitForSeconds(.05f);
    renderer.enabled = false;
  }
}
