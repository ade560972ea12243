/*
 * Spins the loading image 30 degrees about Z every 0.05 seconds of unscaled time, so it keeps
 * turning while the game is paused.
 */
using UnityEngine;

public class AdLoadingEffect : MonoBehaviour {

	public GameObject loadingImage;
	private float rotateTimer = 0.0f;
	private float angle = 30.0f;

	void Update () {
		rotateTimer -= Time.unscaledDeltaTime;
		if (rotateTimer < 0.0f) {
			rotateTimer = 0.05f;
			loadingImage.gameObject.transform.eulerAngles = new Vector3(0.0f, 
				0.0f, 
				loadingImage.gameObject.transform.eulerAngles.z + angle);
		}
	}
}
