using UnityEngine;

public class MainCam : MonoBehaviour {
    
	public Camera mainCamera;

	public Vector3 camViewport;

    // Use this for initialization
	void Start () {

		// World position of the top-right screen corner; Spawner uses it as the half-extent of the
		// play area.
		camViewport = mainCamera.ViewportToWorldPoint(new Vector3(1, 1, mainCamera.nearClipPlane));

	}
    
    // Update is called once per frame
	void Update () {

	
	}
}
