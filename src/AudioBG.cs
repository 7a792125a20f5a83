/*
 * Keeps this object, such as background audio, alive across scene loads.
 */
using UnityEngine;

public class AudioBG : MonoBehaviour {
	void Start () {
		DontDestroyOnLoad (gameObject);
	}
	
	
	void Update () {
		
	}
}
