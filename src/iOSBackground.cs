/*
 * Once the Title scene has loaded, shows the check object each frame while the camera viewport
 * spans the full height or the full width; before that, nothing changes.
 */
using UnityEngine;

public class iOSBackground : MonoBehaviour {

	[SerializeField]
	private Camera activeCheckCamera;
	[SerializeField]
	private GameObject activeCheckObject;

	private bool titleOkFlag;

	void Update () {
		if (activeCheckCamera == null || activeCheckObject == null)
			return;
		if (!titleOkFlag && Application.loadedLevelName == "Title")
			titleOkFlag = true;
		if (!titleOkFlag)
			return;

		activeCheckObject.SetActive(activeCheckCamera.rect.y == 0 && activeCheckCamera.rect.height == 1
			|| activeCheckCamera.rect.x == 0 && activeCheckCamera.rect.width == 1);
	}
}
