using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class levelsScript : MonoBehaviour {

	public Button[] allLevels;
	private int levels;
	private string buttonsName;
	public Sprite star1;
	public Sprite star2;
	public Sprite star3;
	private bool hasStar;
	public static bool[] isLocked;

	// Used for initialization
	void Start(){
		levels = 12; // number of levels

		allLevels = new Button[levels];

		updateIsLocked ();
	}

    public void updateIsLocked(){
		isLocked = new bool[levels];
		for (int i = 0; i < levels; i++) { //ver fase por fase
			int num = i + 1;
			buttonsName = "level" + (num); // monta a string level + credo do indice
			allLevels[i] = GameObject.Find (buttonsName).GetComponent<Button>(); //ves o child[1] para colocar a estrela
			if(PlayerPrefs.GetInt("level"+num+"Stars")==1){
				allLevels[i].transform.GetChild(1).GetComponent<Image> ().sprite = star1;
				hasStar = true;
			}else if(PlayerPrefs.GetInt("level"+num+"Stars")==2){
				allLevels[i].transform.GetChild(1).GetComponent<Image>().sprite = star2;
				hasStar = true;
			}else if(PlayerPrefs.GetInt("level"+num+"Stars")==3){
				allLevels[i].transform.GetChild(1).GetComponent<Image>().sprite = star3;
				hasStar = true;
			}else{
				if (i != 0) {
					if (hasStar) {
						isLocked[i]=false;
						hasStar=false;
					} else {
						allLevels [i].interactable = false; // blockeia a ativacao e esse botao
						isLocked[i]=true;
					}
				}
			}
		}



	}

	// Update is called once per frame
	void Update () {
		
	}
}
