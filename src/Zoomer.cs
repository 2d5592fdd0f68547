/*
 * StartAnimating shows the sprite and, for two seconds, Update pulses its scale between 2 and 1.5.
 * CheckTargetScale swaps the target when the scale comes within 0.01 of it. After that the sprite
 * is hidden and eases back to 1.5.
 */
using UnityEngine;

public class Zoomer : MonoBehaviour {
	bool animating;
	float speed = 15.0f;
	float targetScale;

	float high = 2.0f;
	float low = 1.5f;

	float changeMargin = 0.01f;

	float animatingTime;

	public void StartAnimating() {
		GetComponent<SpriteRenderer> ().enabled = true;
		animating = true;
		targetScale = high;
		animatingTime = Time.time+2.0f;
	}

	// Update is called once per frame
	void Update () {

		if (animating) {
			// The lerp factor is speed*deltaTime; at 60 fps that is 0.25, so each frame closes a
			// quarter of the remaining gap.
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(targetScale,targetScale,targetScale),speed*Time.deltaTime);
			CheckTargetScale();
		} else {
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(low,low,low),speed*Time.deltaTime);
		}

		if (Time.time > animatingTime) {
			animating = false;
			GetComponent<SpriteRenderer>().enabled = false;
		}

	}

	void CheckTargetScale() {
		if (Mathf.Abs(targetScale - transform.localScale.x)< changeMargin) {
			if (targetScale == high) {
				targetScale = low;
			} else {
				targetScale = high;
			}
		}
	}
}
