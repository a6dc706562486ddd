using UnityEngine;

public class mainBg : MonoBehaviour {
	public AudioSource audioSource;
	// Use this for initialization
	void Start () {
		audioSource.Play ();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
