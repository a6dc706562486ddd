/*
 * Makes a candy pickup: when something other than a saw enters its trigger, it plays a "plus"
 * animation beside itself and a sound, reports the pickup to MenuControl, removes itself and
 * refreshes the counter text from the static currentCandy.
 */
using UnityEngine;
using UnityEngine.UI;

public class soapScript : MonoBehaviour {

	public static int currentCandy;
	public MenuControl menuControl;
	public Animator candy;
	public Text soapCountTextT;

	// Use this for initialization
	void Start () {
		menuControl = GameObject.Find ("GameController").GetComponent<MenuControl> ();
		soapCountTextT = GameObject.Find ("soapCountTextT").GetComponent<Text> ();
		soapCountTextT.text = "0/35";
		candy = GameObject.Find ("plustext").GetComponent<Animator> ();
		candy.enabled = false;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.name.Contains("Saw")==false) { //exceção a serra
			if (candy.enabled == false) {
				candy.enabled = true;
			}
			candy.transform.position = new Vector3 (this.transform.position.x + 0.7f, this.transform.position.y, 0);
			candy.Play ("plus", -1, 0f);
			// The sound plays on the parent's source, which survives this object's removal.
			this.transform.parent.GetComponent<AudioSource>().Play();
			menuControl.AddScoreWithItem (10);
			menuControl.addSoapCount ();
			Destroy (this.gameObject);
			soapCountTextT.text = currentCandy + "/35";
		}
	}
}
