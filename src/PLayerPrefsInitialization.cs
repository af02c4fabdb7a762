using UnityEngine;

public class PLayerPrefsInitialization : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Resets the counters every time this object starts.
		PlayerPrefs.SetInt ("PolishCount", 0);
		PlayerPrefs.SetInt ("CollCount", 0);
	}
}
