using UnityEngine;

public class ButtonSource : MonoBehaviour {

	public static ButtonSource instance;
	public AudioSource audioSource;

	void Awake()
	{
		instance = this;
		if(audioSource == null)
			audioSource = GetComponent<AudioSource>();
		if(audioSource == null)
			audioSource = gameObject.AddComponent<AudioSource>();
	}

	void OnDestroy()
	{
		if(instance == this)
			instance = null;
	}
}
