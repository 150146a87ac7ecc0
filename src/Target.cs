/*
 * A clickable target grows along expandingSpeed each physics step until its x scale reaches
 * maxScale, then shrinks. If it shrinks below zero unclicked, it adds a strike, a white flash and
 * a miss sound. A click scores once by time remaining, then the target collapses fifteen times
 * faster and destroys itself.
 */
using UnityEngine;

public class Target :MonoBehaviour
{
	public Vector3 expandingSpeed;
	public float maxScale;
	public float totalDurationMS;
	public bool isHit;
	private float spawnTime;
	private bool isExpanding = true;
	private GUIScore guiScore;
	private MainSound sound;
	private WhiteFlash whiteFlash;

	private void Start()
	{
		spawnTime = Time.time;
		isExpanding = true;
		guiScore = FindObjectOfType<GUIScore>();
		sound = FindObjectOfType<MainSound>();
		whiteFlash = FindObjectOfType<WhiteFlash>();
	}

	private void FixedUpdate()
	{
		if (!isHit)
		{
			// The check runs before this step's resize, so loss registers one step after the scale
			// turns negative.
			if (transform.localScale.x < 0.0f)
			{
				TargetLost();
			}

			if (isExpanding)
			{
				if (transform.localScale.x < maxScale)
				{
					transform.localScale += expandingSpeed * Time.deltaTime;
				}
				else if (transform.localScale.x >= maxScale)
				{
					isExpanding = false;
				}
			}
			else
			{
				transform.localScale -= expandingSpeed * Time.deltaTime;
			}
		}
		else
		{
			if(transform.localScale.y < 0.0f)
			{
				TargetDestroyed();
			}
			
			transform.localScale -= 15.0f * expandingSpeed * Time.deltaTime;
		}
	}

	private void TargetLost()
	{
		// Marked hit so that a further fixed step before Destroy takes effect counts no second strike.
		isHit = true;
		Destroy(this.gameObject);
		whiteFlash.Flash();
		guiScore.strikes ++;
		sound.PlayMiss();
	}

	private void TargetDestroyed()
	{
		Destroy(this.gameObject);
	}

	private void OnMouseDown()
	{
		if (!isHit)
		{
			isHit = true;
			guiScore.shots ++;
			guiScore.hits ++;
			
			float elapsTimeMS = (Time.time - spawnTime) * 1000.0f;
			// For example, with totalDurationMS 3000 and a click after 1.2 seconds, (3000 - 1200)
			// / 100 gives 18 points; clicks after totalDurationMS subtract points.
			guiScore.score += (int)((totalDurationMS - elapsTimeMS) / 100.0f);
			sound.PlayHit();
		}
	}
	
	public void SelfDestruct()
	{
		Destroy(this.gameObject);	
	}
}
