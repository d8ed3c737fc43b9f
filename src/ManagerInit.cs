/*
 * On wake, when the scene has no GameManager, spawns one from the prefab and starts a demo or
 * replay game by mode string; other modes start nothing.
 */
using UnityEngine;

public class ManagerInit: MonoBehaviour {
	[SerializeField]
	GameObject prefab;
	[SerializeField]
	string defaultMode;

	void Awake() {
        GameManager go = FindObjectOfType<GameManager>();
		if (go == null) {
			GameObject instantiatedPrefab = prefab.CreateObject ();
			if (defaultMode == "Demo") {
				instantiatedPrefab.GetComponent<GameManager> ().CreateDemoGame ();
			} else if (defaultMode == "Replay") {
				// The replay uses the replay data the fresh manager itself holds.
				instantiatedPrefab.GetComponent<GameManager> ().CreateReplayGame (instantiatedPrefab.GetComponent<GameManager> ().currentReplayData);
			}

		}
	}

}
