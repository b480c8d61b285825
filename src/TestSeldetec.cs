using UnityEngine;

public class TestSeldetec : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps this GameObject alive across scene loads; works only on root objects.
		DontDestroyOnLoad(this);
	}

}
