using UnityEngine;

public class babyScript : MonoBehaviour {
	public MenuControl menuControl;
	// Use this for initialization
	void Start () {
		menuControl = GameObject.Find ("GameController").GetComponent<MenuControl>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other){
			menuControl.GameWin ();
	}
}
