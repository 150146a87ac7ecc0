/*
 * On each level-up, removes every green and red target and starts one second of immunity. During
 * that second, Background does not count clicks as misses; the flag clears when the coroutine
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelUpScript : MonoBehaviour {
	
	public bool isLevelUpImmunity;

	public void Activate() {

		isLevelUpImmunity = true;

		Target[] greenTargets = GameObject.FindObjectsOfType<Target>();
		foreach (Target t in greenTargets) {
			t.SelfDestruct();
		}

		RedTarget[] redTargets = GameObject.FindObjectsOfType<RedTarget>();
		foreach (RedTarget t in redTargets) {
			t.SelfDestruct();
		}

		StartCoroutine(CountdownImmunity());

	}

	IEnumerator CountdownImmunity() {

		// The wait counts scaled time, so slow time stretches the immunity.
		yield return new WaitForSeconds(1f);

		Deactivate();

	}

	void Deactivate() {

		isLevelUpImmunity = false;

	}

}
