// The scenes' objects, made in code as Unity would make them from the scene files, with the inspector's fields
// and the buttons' handlers set. Sprites and clips are blank named placeholders.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder runs when its scene loads, after the previous scene's objects are cleared, so every
/// object made inside it joins the new scene.
/// </summary>
static class Scenes
{
    public static void Register()
    {
        // MainMenu gets build index 0 and level1 to level12 get 1 to 12, so a load by number finds
        // the same scene as a load by name.
        SceneManager.AddScene("MainMenu", 0, MainMenu);
        for (int i = 1; i <= 12; i++)
        {
            // Declared inside the loop, so each lambda keeps its own name; a variable shared
            // across iterations would send all twelve to level13.
            string level = "level" + i;
            SceneManager.AddScene(level, i, () => Level(level));
        }
    }

    static void MainMenu()
    {
        var controller = Make("GameController");
        var menu = controller.AddComponent<MenuControl>();
        var translate = controller.AddComponent<translateScript>();
        menu.thisLevel = "MainMenu";
        var music = Sound("Music", "music");
        // The menu's music source is also the one given to mainBg here and to the settings' music
        // field below, so all three act on one AudioSource.
        music.gameObject.AddComponent<mainBg>().audioSource = music;
        menu.audioSource = Sound("Click", "click");

        var main = (menu.mainMenuCanvas = Make("mainMenuCanvas")).transform;
        translate.BtPlayText = Button("Play", main, () => menu.goToLevels(false), "BtPlayText");
        translate.BtPlaySettings = Button("Settings", main, menu.goToSettings, "BtPlaySettings");
        translate.BtExitText = Button("Exit", main, menu.Exit, "BtExitText");

        // The canvas starts inactive, and GameObject.Find skips objects that are not active in the
        // hierarchy, so its buttons can be clicked by name only after it is shown.
        var levels = menu.levelCanvas = Make("levelCanvas", active: false);
        var list = levels.AddComponent<levelsScript>();
        (list.star1, list.star2, list.star3) = (Named<Sprite>("star1"), Named<Sprite>("star2"), Named<Sprite>("star3"));
        for (int i = 1; i <= 12; i++)
        {
            string level = "level" + i;
            // Button returns the label, whose parent is the button, so each star is the button's
            // second child, after its text.
            Make("star", Button(level, levels.transform, () => menu.LoadScene(level)).transform.parent).AddComponent<Image>();
        }
        Button("Back", levels.transform, menu.goToMainMenu);

        var settings = (menu.settingCanvas = Make("settingCanvas", active: false)).transform;
        var setting = menu.settingScript = settings.gameObject.AddComponent<settingScript>();
        (setting.music, setting.sound) = (music, menu.audioSource);
        translate.volumeText = Label("volumeText", settings);
        // The host's slider command finds these by name, so they can be reached only while
        // settingCanvas is active.
        Make("MusicSlider", settings).AddComponent<Slider>();
        Make("SoundSlider", settings).AddComponent<Slider>();
        translate.languageText = Label("languageText", settings);
        // The cast gives the first method group a delegate type so that + can combine it with the
        // second; a press calls toggleTranslateButton first, then playOneTime. The Image goes on
        // the button itself, the label's parent.
        Button("languageButton", settings, (Action)translate.toogleTranslateButton + menu.playOneTime, "languageButtonText")
            .transform.parent.gameObject.AddComponent<Image>();
        setting.portugueseEnabled = translate.portugueseEnabled = Named<Sprite>("portugueseEnabled");
        setting.portugueseDisabled = translate.portugueseDisabled = Named<Sprite>("portugueseDisabled");
        // MenuControl and settingScript are given the same Toggle, so a change made through one is
        // seen by the other.
        var tutorial = menu.tutorialOn = setting.tutorialOn = Make("Tutorial", settings).AddComponent<Toggle>();
        translate.Enable = Label("Enable", tutorial.transform);
        Button("Back", settings, menu.goToMainMenu);

        var info = (menu.infoCanvas = Make("infoCanvas", active: false)).transform;
        translate.Info = Label("Info", info);
        translate.BtPlayInfoText = Button("Play", info, menu.LoadInfoScene, "BtPlayInfoText");
        Button("Back", info, menu.goToMainMenu);
    }

    // One layout for every level: with no input the bubble rises up the middle, through soap bars and a candy, to
    // the baby; the saws and the second candy are off the middle, the borders at the screen's sides.
    static void Level(string level)
    {
        var menu = Make("GameController").AddComponent<MenuControl>();
        menu.thisLevel = level;
        var camera = Make("Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>();
        var click = camera.AddComponent<AudioSource>();
        click.clip = Named<AudioClip>("click");

        // With mass 0.05, AddRelativeForce changes the velocity twenty times as much as on a body
        // of mass 1. For example, a force of 1 over one frame of 1/60 s gives 1 / 60 / 0.05, about
        // 0.33 units per second.
        var bubble = Make("bub1", y: -3);
        bubble.AddComponent<BubMove>();
        bubble.AddComponent<Rigidbody2D>().mass = 0.05f;
        Box(bubble, 0.5f, 0.5f);
        Make("blowRight").AddComponent<SpriteRenderer>();
        Make("blowLeft").AddComponent<SpriteRenderer>();
        Label("scoreText", null);
        Label("soapCountTextT", null);
        Make("plustext").AddComponent<Animator>();
        Make("plustext1").AddComponent<Animator>();

        var soap = Sound("Soapbars", "soap");
        for (int i = 0; i < 35; i++)
        {
            // Bars 0 to 24 sit on the middle line at y 1, 3, … 49. Bars 25 to 34 alternate between
            // x -1.2 for odd i and 1.2 for even i, in pairs one above the other, using integer
            // division. For example, i 25 and 26 are both at y 6, and i 34 is at y 6 + 4 × 4 = 22.
            var bar = i < 25 ? Make("soap_bar" + i, soap.transform, 0, 1 + 2 * i)
                : Make("soap_bar" + i, soap.transform, i % 2 == 0 ? 1.2f : -1.2f, 6 + 4 * ((i - 25) / 2));
            bar.AddComponent<soapScript>();
            Box(bar, 0.4f, 0.4f);
        }
        // Candy1 lies on the bubble's path, because 0 × 2 < 0.5 + 0.4. Candy2 does not, because
        // 1.2 × 2 = 2.4 is not under 0.9.
        Candy("candy1", 0, 30, 3);
        Candy("candy2", -1.2f, 40, 4);
        // A null kind makes a saw with no Rigidbody2D, so it stays put and meets only colliders
        // that have a body.
        Saw("Saw", -1.2f, 26, null);
        Saw("SawMoving", 2, 25, s => s.moving = true);
        Saw("SawMovingY", 1.2f, 16, s => s.movingY = true);
        Saw("SawMovingXY", 0.7f, 36, s => s.movingXY = true);
        Saw("SawMovingYX", -0.7f, 44, s => s.movingYX = true);
        // Each border is 200 tall and centred at y 50, so it spans y -50 to 150.
        Box(Make("BorderLeft", x: -2.9f, y: 50), 0.2f, 200);
        Box(Make("BorderRight", x: 2.9f, y: 50), 0.2f, 200);
        var baby = Make("baby", y: 56);
        baby.AddComponent<babyScript>();
        // The bubble and the baby overlap once their heights differ by less than (0.5 + 1) / 2 =
        // 0.75, that is, from bubble y 55.25 up.
        Box(baby, 2, 1);

        var soundButton = Make("SoundButton");
        soundButton.AddComponent<Image>();
        var sounds = menu.soundLevels = soundButton.AddComponent<SoundLevels>();
        soundButton.AddComponent<Button>().onClick = sounds.toogleSoundButton;
        var score = Sound("Score", "coin");
        (sounds.sound, sounds.soundSoap, sounds.score) = (click, soap, score);
        (sounds.winSound, sounds.loseSound) = (Named<AudioClip>("win"), Named<AudioClip>("lose"));
        (sounds.soundEnabled, sounds.soundDisabled) = (Named<Sprite>("soundEnabled"), Named<Sprite>("soundDisabled"));
        // The score counter sits on the Score sound's object and plays that same source as its
        // coin.
        var counter = menu.scoreScript = score.gameObject.AddComponent<scoreScript>();
        counter.coin = score;
        Make("PauseButton").AddComponent<Button>().onClick = menu.GameOver;

        var background = Make("Background");
        background.AddComponent<ScrollBackground>().backgroundSize = 10;
        for (int i = 0; i < 3; i++)
            Make("layer" + i, background.transform, 0, 10 * i).AddComponent<SpriteRenderer>();

        // Unlike the menu's canvases, canvasEnd is made active.
        var end = (menu.canvasEnd = Make("canvasEnd")).transform;
        // The label's parent is the button's object, which holds the Button component.
        menu.resumeButton = Button("btResume", end, menu.Resume).transform.parent.GetComponent<Button>();
        Button("btReload", end, menu.ReloadScene);
        Button("btNext", end, menu.NextScene);
        Button("btMenu", end, () => menu.goToLevels(true));
        Label("HighScore", end);
        Make("soap_stars", end).AddComponent<Animator>();
        var history = Make("history", end);
        history.AddComponent<scoreHigherInfo>();
        Label("starsCountTextH", history.transform);
        Label("soapCountTextH", history.transform);
        // MenuControl and scoreScript are given one shared Text, so either can write the final
        // score.
        menu.finalScoreText = counter.finalTextScore = Label("finalScoreText", end);
        menu.soapCountText = Label("soapCountText", end);
        menu.starsCountText = Label("starsCountText", end);
    }

    /// <summary>
    /// The parent is set before the position, but the position is stored as given, not relative to
    /// the parent. An inactive object is left out of Find and of the frame's Start, Update and
    /// physics.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        var made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.position = new Vector3(x, y, 0);
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// A blank object of type T that only carries the name given.
    /// </summary>
    static T Named<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    static Text Label(string name, Transform parent)
    {
        var label = Make(name, parent).AddComponent<Text>();
        // The text starts empty rather than null, so a text is always set.
        label.text = "";
        return label;
    }

    // A button with its text as its first child; returns the text.
    static Text Button(string name, Transform parent, Action onClick, string textName = null)
    {
        var button = Make(name, parent).AddComponent<Button>();
        button.onClick = onClick;
        // With no textName given, the label is named after the button plus "Text", for example
        // "BackText".
        var label = Label(textName ?? name + "Text", button.transform);
        label.text = name;
        return label;
    }

    static AudioSource Sound(string name, string clip)
    {
        var sound = Make(name).AddComponent<AudioSource>();
        sound.clip = Named<AudioClip>(clip);
        return sound;
    }

    /// <summary>
    /// Each call adds one more collider, so the helper is meant for objects without one.
    /// </summary>
    static void Box(GameObject thing, float width, float height) => thing.AddComponent<Collider2D>().size = new Vector2(width, height);

    static void Candy(string name, float x, float y, float speed)
    {
        var candy = Make(name, x: x, y: y);
        candy.AddComponent<candySpeedScript>().speed = speed;
        Box(candy, 0.4f, 0.4f);
    }

    static void Saw(string name, float x, float y, Action<SawScript> kind)
    {
        var saw = Make(name, x: x, y: y);
        var script = saw.AddComponent<SawScript>();
        if (kind != null)
        {
            // The kind sets the saw's moving flag, and only such saws get a Rigidbody2D.
            kind(script);
            saw.AddComponent<Rigidbody2D>();
        }
        Box(saw, 0.6f, 0.6f);
    }
}

// The level's camera set-up, the example's part: the camera keeps to the bubble's height.
class CameraFollow : MonoBehaviour
{
    void Update()
    {
        // The bubble is looked up every frame. When it is gone or inactive, the camera stays where
        // it was; otherwise its x stays 0 and its z stays -10.
        var bubble = GameObject.Find("bub1");
        if (bubble != null)
            transform.position = new Vector3(0, bubble.transform.position.y, -10);
    }
}
