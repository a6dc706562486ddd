/*
 * Switches the main menu between Portuguese and English. Start reads the saved "Language" value (0
 * Portuguese, anything else English), sets the static languageName and rewrites the menu texts;
 * toogleTranslateButton flips the choice, updates the language button's label and sprite, rewrites
 * the texts and saves the new value. Texts change only when MenuControl.currentLevel contains
 * "MainMenu".
 */
using UnityEngine;
using UnityEngine.UI;

public class translateScript : MonoBehaviour {
	
	int language;

	public static string languageName;

	public Text BtPlayText; // titulo textos a serem alterados
	public Text BtPlaySettings;
	public Text BtExitText;
	public Text volumeText;
	public Text languageText;
	public Text Enable;
	public Text Info;
	public Text BtPlayInfoText;
	/// <summary>
	/// True while Portuguese is the active language; toogleTranslateButton reads it to choose the
	/// direction of each switch.
	/// </summary>
	private bool portugueseEnabledBool;

	public Sprite portugueseDisabled;
	public Sprite portugueseEnabled;


	void makePortuguese(){ // sao as traduções que acontecem apertando esse botao para portugues
		if (MenuControl.currentLevel.Contains ("MainMenu")) {
			BtPlayText.text = "Jogar";
			BtPlaySettings.text = "Opções";
			BtExitText.text = "Sair";
			volumeText.text = "Mudar Volume";
			languageText.text = "Idioma";
			Enable.text = "Ativar";
			Info.text = "-Use a metade direita da tela para soprar a bolha para o lado esquerdo.\n-Use a metade esquerda da tela para soprar a bolha para o lado direito.\n-Você pode desativar essa etapa de  tutorial no menu opções.\n-Não bata nas extremidades da tela.\n-Leve a bolha até o bebê.";
			BtPlayInfoText.text = "Jogar";
		} else {
		}
	}

	void makeEnglish(){
		if (MenuControl.currentLevel.Contains ("MainMenu")) {
			BtPlayText.text = "Play";
			BtPlaySettings.text = "Settings";
			BtExitText.text = "Exit";
			volumeText.text = "Change Volume";
			languageText.text = "Language";
			Enable.text = "Enable";
			Info.text = "-Use the right half of the screen to push the bubble to the left.\n-Use the left half of the screen to push the bubble to the right.\n-You can disable this tutorial in the settings.\n-Don't crash at the screen borders.\n-Guide the bubble to the baby.";
			BtPlayInfoText.text = "Play";
		} else {
			print ("entrou else");
		}

	}

	/// <summary>
	/// The button label names the language now active, so switching to English shows "English" and
	/// stores 1, matching how settingScript reads the same key.
	/// </summary>
	public void toogleTranslateButton(){
		if (portugueseEnabledBool) {
			GameObject.Find ("languageButtonText").GetComponent<Text> ().text = "English";
			GameObject.Find("languageButton").GetComponent<Image>().sprite = portugueseDisabled;
			makeEnglish ();
			PlayerPrefs.SetInt ("Language", 1);
			portugueseEnabledBool = false;
		} else {
			GameObject.Find ("languageButtonText").GetComponent<Text> ().text = "Portuguese";
			GameObject.Find ("languageButton").GetComponent<Image> ().sprite = portugueseEnabled;
			makePortuguese ();
			PlayerPrefs.SetInt (	"Language", 0);
			portugueseEnabledBool = true;
		}
	}
	
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey ("Language")) {
			language = PlayerPrefs.GetInt ("Language");
			if(language==0){
				portugueseEnabledBool = true;
				languageName = "Portuguese";
				makePortuguese();
			}else{
				portugueseEnabledBool = false;
				languageName = "English";
				makeEnglish();
			}
		} else {
			// With no saved choice, Portuguese is assumed but the texts stay as placed in the
			// scene, and nothing is saved until the first toggle.
			portugueseEnabledBool = true;
			language = 0;
			languageName = "Portuguese";
		}
		
	}
}
