/*
 * Gives static access to the main and blur cameras, found by tag in Start, so these methods need
 * an instance to have started first. desactivarCoroutinas recentres the main camera, disables its
 * CameraController and enables its Twirl effect. The blur pair switches rendering and audio
 * listening from one camera to the other.
 */
using UnityStandardAssets.ImageEffects;
using UnityEngine;
using UnityEngine.UI;

public class CameraEffects : MonoBehaviour {

	static GameObject mainCamera;
	static GameObject blurCamera;

    public BurbleChatFalls burble;
    public int level;

	public static float angle;

	// Use this for initialization
	void Start () {
		
		mainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
		blurCamera = GameObject.FindGameObjectWithTag ("BlurCamera");
        burble = GameObject.FindGameObjectWithTag("TrozosBurble").GetComponent<BurbleChatFalls>();
	}
	
	// Update is called once per frame
	void Update () {
        if (burble.NumeroOleada == level) {
        }
	}

	public static void desactivarCoroutinas () {
		Camera.main.transform.position = new Vector3 (0f, 0f, -10);
		mainCamera.GetComponent<CameraController>().enabled = false;
		mainCamera.GetComponent<Twirl>().enabled = true;
	}

	public static void activarCameraBlur () {

		mainCamera.GetComponent<Camera> ().enabled = false;
		mainCamera.GetComponent<AudioListener> ().enabled = false;

		blurCamera.GetComponent<Camera> ().enabled = true;
		blurCamera.GetComponent<AudioListener> ().enabled = true;
	}

	public static void desactivarCameraBlur () {

		mainCamera.GetComponent<Camera> ().enabled = true;
		mainCamera.GetComponent<AudioListener> ().enabled = true;

		blurCamera.GetComponent<Camera> ().enabled = false;
		blurCamera.GetComponent<AudioListener> ().enabled = false;
	}
}
