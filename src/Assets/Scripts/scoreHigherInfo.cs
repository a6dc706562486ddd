/*
 * Shows the saved best stars and candy for the level named by MenuControl.currentLevel, and loads
 * that best candy into the static maxCandy. Start finds both texts, fills them through
 * updateMaxCandy, then reads maxCandy; later calls re-find the texts if they were lost.
 */
using UnityEngine;
using UnityEngine.UI;

public class scoreHigherInfo : MonoBehaviour {

	private Text starsCountTextH;
	private Text soapCountTextH;

	public static int maxCandy;

	// Use this for initialization
	void Start () {

		starsCountTextH = GameObject.Find ("starsCountTextH").GetComponent<Text> ();
		soapCountTextH = GameObject.Find ("soapCountTextH").GetComponent<Text>();

		updateMaxCandy ();
		if (PlayerPrefs.HasKey (MenuControl.currentLevel + "maxCandy")) {
			maxCandy = PlayerPrefs.GetInt (MenuControl.currentLevel + "maxCandy");
		}
		else {
			maxCandy = 0;
		}
	}
	
	public void updateMaxCandy(){
		if (soapCountTextH == null) { // we must locate the object again during level changes
			starsCountTextH = GameObject.Find ("starsCountTextH").GetComponent<Text> ();
            soapCountTextH = GameObject.Find("soapCountTextH").GetComponent<Text>();
        }
			
		// Keys join the level name and a suffix, so level "level3" reads "level3Stars"; a missing
		// key shows 0.
		if (PlayerPrefs.HasKey (MenuControl.currentLevel + "Stars")) {
			starsCountTextH.text = PlayerPrefs.GetInt (MenuControl.currentLevel + "Stars")+"/3";
		}
		else {
			starsCountTextH.text = "0/3";
		}

		if (PlayerPrefs.HasKey (MenuControl.currentLevel + "maxCandy")) {
			soapCountTextH.text = PlayerPrefs.GetInt (MenuControl.currentLevel + "maxCandy")+"/35";
		}
		else {
			soapCountTextH.text = "0/35";
		}
	}
}
