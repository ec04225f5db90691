/*
 * A splash image that scales its GUITexture to fit the screen's aspect ratio and then loads scene
 * 1 on its first Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour {

	bool isLoading = false;
	public static SplashScreen me;

	void Awake() {
		me = this;
	}

	// Use this for initialization
	void Start () {
		GUITexture image = gameObject.GetComponent<GUITexture>();
		// Example: a 1920×1080 texture on a 1024×768 landscape screen gives scale.x = 1.78 / 1.33
		// ≈ 1.33.
		float textureAspect = (float)image.texture.width / image.texture.height;
		float screenAspect = (float)Screen.width / Screen.height;
		Vector3 scale = Vector3.one;

		if (Screen.width >= Screen.height) {
			scale.x *= textureAspect / screenAspect;
		} else {
			scale.y *= screenAspect / textureAspect;
		}

		transform.localScale = scale;
	}

	// Update is called once per frame
	void Update () {
		// The flag stops LoadScene from being requested again on later frames.
		if (!isLoading) {
            SceneManager.LoadScene(1);
            isLoading = true;
		}
	}

	/// <summary>
	/// Does nothing when no instance has run Awake.
	/// </summary>
	public static void Hide() {
		if (me != null) {
			me.gameObject.SetActive (false);
		}
	}
}
