/*
 * Quits the application when Escape is pressed; the key is checked every frame.
 */
using UnityEngine;


public class ExitScript : MonoBehaviour {

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
