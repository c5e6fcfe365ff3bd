using UnityEngine;

public class SceneTransist : MonoBehaviour {
	private float counter;

	// Update is called once per frame
	void Update () {
		// Frame time builds up from zero, so MainMenu loads once this scene has run for over four
		// seconds.
		counter += Time.deltaTime;
		if (counter > 4f) {
			Application.LoadLevel ("MainMenu");
		}
	}
}
