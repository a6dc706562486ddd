/*
 * Runs a scene's game state and menus. It keeps settings, per-level best score, stars and candy
 * count in PlayerPrefs, builds the score over time and from items, and switches between the
 * main-menu canvases. In a level, Start wires up scene objects and starts a repeating score tick.
 * Other scripts then call AddScoreWithItem, addSoapCount and one of GameOver, GameLose or GameWin,
 * which freeze time through timeScale and fill the end canvas. Static fields carry the current
 * level name, the localized score labels and a flag that reopens the level list after a return to
 * the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuControl : MonoBehaviour
{
    public int score = 0;
    /// <summary>
    /// Added on each AddScore tick. With the 0.1 s repeat set in Start, a value of 1 gives 10
    /// points per second of play.
    /// </summary>
    public int scoreOverTime = 1;
    public int maxScore;
    Text scoreText;
    public Text finalScoreText;
    public Text maxScoreText;
    public Text soapCountText;
    public Text starsCountText;
    public scoreHigherInfo scoreHigherInfo;
    /// <summary>
    /// Localized label prefixes, chosen in Start from the "Language" preference and shared
    /// statically.
    /// </summary>
    public static string scoreString;
    public static string maxScoreString;
    private int maxStars;
    private int maxSoaps;
    private int currentStars;
    private int currentSoaps;
    private int levelStars;
    public GameObject bubble;
    public Button resumeButton;
    public GameObject canvasEnd;
    public GameObject mainMenuCanvas;
    public GameObject levelCanvas;
    public GameObject settingCanvas;
    public GameObject infoCanvas;
    public bool gameOver;
    public Animator stars;
	public string thisLevel;
	public static string currentLevel;
    /// <summary>
    /// Set by goToLevels(true) just before it loads the main menu; the next Start consumes it to
    /// open the level canvas directly.
    /// </summary>
    public static bool goToLevelsFromOff;
    public levelsScript levelScriptInstance;
    public AudioSource audioSource;
    public AudioClip bubblePop;
    public AudioClip music;
    public settingScript settingScript;
	public SoundLevels soundLevels;
    public Toggle tutorialOn;
    public bool tutorialOnBool;
    /// <summary>
    /// Holds the scene name while the tutorial info canvas is shown, so that LoadInfoScene can load
    /// it.
    /// </summary>
    private string holdInfoPlayName;
    public scoreScript scoreScript;


    // Use this for initialization
    void Start()
    {
		// Static, so other scripts can read the active level name; the most recent Start to run
		// sets it.
		currentLevel = thisLevel;


        // A missing key reads as 0, so these defaults are written only on the first launch.
        int firstTime = PlayerPrefs.GetInt("firstTime", 0);
        if (firstTime == 0)
        {
            //settings
            PlayerPrefs.SetInt("Language", 0);
            PlayerPrefs.SetFloat("musicVolume", 0.5f);
            PlayerPrefs.SetFloat("soundVolume", 1);
            PlayerPrefs.SetInt("firstTime", 1);
            PlayerPrefs.SetInt("tutorialOn", 1);
            tutorialOnBool = true;
        }

        if (thisLevel == "MainMenu")
        {
            settingScript.setMusicVolume(PlayerPrefs.GetFloat("musicVolume"));
            settingScript.setSoundVolume(PlayerPrefs.GetFloat("soundVolume"));

        }
        else
        {
            // Level scenes must contain objects named "Camera", "Soapbars", "soap_stars",
            // "history" and "HighScore". If one is missing, GameObject.Find returns null and the
            // GetComponent call throws.
            audioSource = GameObject.Find("Camera").GetComponent<AudioSource>();
            GameObject.Find("Soapbars").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("soundVolume");

            stars = GameObject.Find("soap_stars").GetComponent<Animator>();
            scoreHigherInfo = GameObject.Find("history").GetComponent<scoreHigherInfo>();
            maxScoreText = GameObject.Find("HighScore").GetComponent<Text>();
            maxScoreText.fontSize = 30;
        }


        // timeScale persists across scene loads, so a scene entered from a paused end screen would
        // otherwise stay frozen.
        if (Time.timeScale == 0)
        {
            ResumeGame();
        }
        tutorialOnBool = PlayerPrefs.GetInt("tutorialOn") == 1;

        holdInfoPlayName = string.Empty;
        // Per-level keys are the level name plus a suffix. Absent keys give 0 stars and a 0 high
        // score.
        levelStars = PlayerPrefs.GetInt(thisLevel + "Stars");
        maxScore = PlayerPrefs.GetInt(thisLevel + "highScore");
        gameOver = false;
        score = 0;
        currentStars = 0;
        currentSoaps = 0;
        maxSoaps = 35;
        maxStars = 3;
        if (goToLevelsFromOff)
        {
            goToLevelsFromOff = false;
            goToLevels(false);
        }
        if (thisLevel != "MainMenu")
        {
            // A value of 0 gives Portuguese labels; any other value gives English.
            if (PlayerPrefs.GetInt("Language") == 0)
            {
                scoreString = "Pontuação: ";
                maxScoreString = "Pontuação Máxima: ";
                GameObject.Find("btResumeText").GetComponent<Text>().text = "Resumir";
                GameObject.Find("btReloadText").GetComponent<Text>().text = "Reiniciar";
            }
            else
            {
                scoreString = "Score: ";
                maxScoreString = "Higher Score: ";
                GameObject.Find("btResumeText").GetComponent<Text>().text = "Resume";
                GameObject.Find("btReloadText").GetComponent<Text>().text = "Reload";
            }
            canvasEnd.SetActive(false);
            soapCountText.text = "0/" + maxSoaps;
            starsCountText.text = "0/" + maxStars;
            scoreText = GameObject.Find("scoreText").GetComponent<Text>();
            bubble = GameObject.Find("bub1");
            
            // InvokeRepeating follows scaled time and AddScore checks gameOver, so scoring stops
            // while paused and after the round ends.
            InvokeRepeating("AddScore", 0f, 0.1f);
            stars.enabled = false;
        }

        goToLevelsFromOff = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        // Refreshes the score label every frame. In the main menu scoreText is never assigned, so
        // nothing is drawn.
        UpdateScore();

    }


    public void LoadScene(string sceneName)
    {

        if (thisLevel != "MainMenu"){
            SceneManager.LoadScene(sceneName);


        }
        else{
            // With the tutorial enabled, the menu shows the info canvas first and remembers the
            // requested scene for LoadInfoScene.
            if (tutorialOnBool){
                goToInfo();
                holdInfoPlayName = sceneName;
            }
            else{
                SceneManager.LoadScene(sceneName);
            }
        }
        
    }

    public void LoadInfoScene(){
        audioSource.Play();
        SceneManager.LoadScene(holdInfoPlayName);
        holdInfoPlayName = string.Empty;
    }
    public void ReloadScene()
    {
        audioSource.Play();
        // Reloading by build index restarts the current level, and Start resets the score, counts
        // and gameOver.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
    }

    public void NextScene()
    {
        audioSource.Play();
        int currentScene = SceneManager.GetActiveScene().buildIndex;
        // Advances only when the current scene has at least one star. The key is built from the
        // build index, while GameWin saves under thisLevel, so they match only when thisLevel is
        // "level" followed by that index.
        if (PlayerPrefs.GetInt("level" + currentScene + "Stars") > 0)
        {
            SceneManager.LoadScene(currentScene + 1, LoadSceneMode.Single);
        }
    }

    public void AddScore()
    {
        if (!gameOver)
        {
            score += scoreOverTime;
        }

    }

    public void AddScoreWithItem(int scoreToAdd)
    {
        if (!gameOver)
        {
            score += scoreToAdd;
        }
    }

	private void checkMaxCandy(){
		// A missing key reads as 0, so the first positive count is saved. Each end method calls
		// this before changing any UI.
		if (PlayerPrefs.GetInt (currentLevel + "maxCandy") < currentSoaps) {
			PlayerPrefs.SetInt (thisLevel + "maxCandy", currentSoaps);		
		}
	}

    /// <summary>
    /// Shows the final score as plain text. GameLose and GameWin instead pass it to scoreScript for
    /// an animated display.
    /// </summary>
    public void GameOver()
    {
		checkMaxCandy ();
        audioSource.Play();
        gameOver = true;
        canvasEnd.SetActive(true);
        PauseGame();
        soapCountText.text = currentSoaps + "/" + maxSoaps;
        finalScoreText.text = scoreString + score;
        SetMaxScore(score);


    }
    public void GameLose()
    {
		checkMaxCandy ();
        soundLevels.playLoseSound();
        gameOver = true;
        canvasEnd.SetActive(true);
        PauseGame();
        soapCountText.text = currentSoaps + "/" + maxSoaps;
        scoreScript.startAnimationScore(score);

        SetMaxScore(score);
        // Runs after checkMaxCandy has stored the count, so the history display can read the new
        // best.
        scoreHigherInfo.updateMaxCandy ();


    }
    public void GameWin()
    {
		checkMaxCandy ();
        soundLevels.playWinSound();
        gameOver = true;
        canvasEnd.SetActive(true);
        // Winning disables resume so a finished level cannot be continued.
        resumeButtonActive(false);
        PauseGame();
        // The star Animator is disabled in Start, so no star animation plays until a win.
        stars.enabled = true;
        // Under 600 earns 1 star, 600 to 829 earns 2, and 830 or more earns 3. Example: 700 fails
        // the first test and passes the second, so it earns 2 stars. The stored count only ever
        // rises, judged against the value read in Start.
        if (score < 600)
        {
            stars.Play("soap_stars1");
            addStarCount(1);
            if (levelStars < 1)
            {
                PlayerPrefs.SetInt(thisLevel + "Stars", 1);
            }
        }
        else if (score < 830)
        {
            stars.Play("soap_stars2");
            addStarCount(2);
            if (levelStars < 2)
            {
                PlayerPrefs.SetInt(thisLevel + "Stars", 2);
            }
        }
        else if (score >= 830)
        {
            stars.Play("ThreeStars");
            addStarCount(3);
            if (levelStars < 3)
            {
                PlayerPrefs.SetInt(thisLevel + "Stars", 3);
            }
        }

        soapCountText.text = currentSoaps + "/" + maxSoaps;
        starsCountText.text = currentStars + "/" + maxStars;
        scoreScript.startAnimationScoreWin(score);

        SetMaxScore(score);
        scoreHigherInfo.updateMaxCandy ();


    }

    void UpdateScore()
    {
        if (scoreText != null)
        {
            scoreText.text = scoreString + score;
        }
    }

    void SetMaxScore(int highScore)
    {
        // Only a strictly higher score is saved; ties and lower scores just redisplay the stored
        // best.
        if (highScore > maxScore)
        {
            maxScore = highScore;
            maxScoreText.text = maxScoreString + maxScore;
            PlayerPrefs.SetInt(thisLevel + "highScore", maxScore);
        }
        else
        {
            maxScoreText.text = maxScoreString + maxScore;
        }
    }
    public void Exit()
    {
        audioSource.Play();
        Application.Quit();
    }
    /// <summary>
    /// Unlike ResumeGame, this also plays the click sound and hides the end canvas.
    /// </summary>
    public void Resume()
    {
        audioSource.Play();
        Time.timeScale = 1;          //make game resume to normal
        gameOver = false;
        canvasEnd.SetActive(false);
    }

    public void PauseGame()
    {
        Time.timeScale = 0;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;          //make game resume to normal
        gameOver = false;
    }

    public void resumeButtonActive(bool isActive)
    {
        resumeButton.interactable = isActive;
    }

    public void addSoapCount()
    {
        currentSoaps++;
        // Copies the count into soapScript.currentCandy so that script sees the same total.
        soapScript.currentCandy = currentSoaps;
    }

    /// <summary>
    /// Replaces the count rather than adding to it; GameWin passes the number of stars earned.
    /// </summary>
    public void addStarCount(int stars)
    {
        currentStars = stars;
    }

    /// <summary>
    /// With false it switches canvases in the current scene. With true it sets the static flag and
    /// loads the main menu, whose Start then calls this with false. Called with true from the main
    /// menu while the tutorial is on, LoadScene shows the info canvas instead.
    /// </summary>
    public void goToLevels(bool fromOff)
    {
        if (!fromOff){
            audioSource.Play();
            mainMenuCanvas.SetActive(false);
            settingCanvas.SetActive(false);
            infoCanvas.SetActive(false);
            levelCanvas.SetActive(true);
        }else{
            goToLevelsFromOff = true;
            LoadScene("MainMenu");
        }
    }

    /// <summary>
    /// Each navigation method leaves exactly one of the four menu canvases active.
    /// </summary>
    public void goToMainMenu()
    {
        // Settings are saved only when leaving the settings canvas. setTutorial copies the toggle
        // into tutorialOnBool before that value is written.
        if (settingCanvas.activeSelf){
            PlayerPrefs.SetFloat("musicVolume", settingScript.musicVolume);
            PlayerPrefs.SetFloat("soundVolume", settingScript.soundVolume);
            setTutorial();
            PlayerPrefs.SetInt("tutorialOn", tutorialOnBool ? 1 : 0);
        }

        audioSource.Play();
        mainMenuCanvas.SetActive(true);
        levelCanvas.SetActive(false);
        infoCanvas.SetActive(false);
        settingCanvas.SetActive(false);
    }

    public void goToSettings()
    {
        audioSource.Play();
        mainMenuCanvas.SetActive(false);
        levelCanvas.SetActive(false);
        infoCanvas.SetActive(false);
        settingCanvas.SetActive(true);
    }

    public void goToInfo()
    {
        audioSource.Play();
        mainMenuCanvas.SetActive(false);
        levelCanvas.SetActive(false);
        infoCanvas.SetActive(true);
        settingCanvas.SetActive(false);
    }
    public void setTutorial()
    {
        if (tutorialOn.isOn){
            tutorialOnBool = true;
        }else{
            tutorialOnBool = false;
        }
    }

    public void playOneTime(){
        audioSource.Play();
    }
}
