/*
 * Builds each scene's objects in code when SceneManager.Load calls the builder that Host.Boot
 * registered under that scene's name. Make creates every object as a root and then re-parents it,
 * and all field wiring here runs before any Awake, because Load wakes the roots only after the
 * builder returns. Objects deactivated here stay unwoken until SetActive(true) wakes them. Root
 * order matters, since the Engine sends Update to roots in list order, which follows the order of
 * the Make calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The two scenes, built in code as the editor's scene files would hold them: the objects, names,
/// tags, components and wired fields that the scripts find or use. Prefabs sit under an inactive
/// "Prefabs" object, so only their copies run.
/// </summary>
public static class Scenes
{
    public static void BuildMainMenu()
    {
        // The returned script gets its settingsMenuScript wired further down, once the Settings
        // panel exists.
        SettingsScript settings = Setting();

        GameObject shopObject = Make("Shop Manager");
        shopObject.tag = "Shop";
        ShopManagerScript shopManager = shopObject.AddComponent<ShopManagerScript>();
        // Parallel lists indexed by position: the loops below read items_price[i] for i from 0 to
        // 4, so each list needs five entries.
        shopManager.items_ID = new List<int> { 0, 1, 2, 3, 4 };
        shopManager.items_price = new List<int> { 20, 50, 100, 150, 200 };
        shopManager.items_isPurchased = new List<int> { 0, 0, 0, 0, 0 };

        Transform canvas = Make("Canvas").transform;
        // The listener only asks for a load; objects not kept go at the end of that frame, and
        // "Game" has to match the name given in Host.Boot.
        MakeButton("Play", canvas, () => SceneManager.LoadScene("Game"));

        // Shop: each item's name ends in its item ID.
        Transform shop = Make("Shop", canvas).transform;
        shop.gameObject.AddComponent<ShopMenuScript>().coinAmountText_ShopScreen = Label("Coins", shop, "");
        for (int i = 0; i < 5; i++)
        {
            // Builds Shop/Shop Item i/Purchase Button, with PurchaseScript on the button object
            // itself; for i = 2 the item is "Shop Item 2" and its price label reads "100 Coins".
            Button purchaseButton = Make("Purchase Button", Make("Shop Item " + i, shop).transform).AddComponent<Button>();
            purchaseButton.onClick.AddListener(purchaseButton.gameObject.AddComponent<PurchaseScript>().Purchase);
            Label("Price Text", purchaseButton.transform, shopManager.items_price[i] + " Coins");
            Label("Purchased Text", purchaseButton.transform, "Purchased");
        }

        // Skin choice: "Default Skin", then the five bought-skin entries.
        GameObject skinChoice = Make("Skin Choice", canvas);
        SkinChooseScript skinChoose = skinChoice.AddComponent<SkinChooseScript>();
        skinChoose.shopManager = shopManager;
        // Default Skin is made first but left out of skinChooseFrame, so entry i of that list is
        // "Skin i".
        SkinEntry("Default Skin", skinChoice.transform);
        for (int i = 0; i < 5; i++)
            skinChoose.skinChooseFrame.Add(SkinEntry("Skin " + i, skinChoice.transform));
        // Hidden only after its entries exist, so the scene's wake-up skips these scripts, and
        // their Awake waits for the SetActive(true) in the Choose Skin listener.
        skinChoice.SetActive(false);
        // purchaseDetection is added after the listener that shows the panel, so when listeners
        // run in the order added, the panel's scripts are awake by the time it runs.
        MakeButton("Choose Skin", canvas, () => skinChoice.SetActive(true)).onClick.AddListener(skinChoose.purchaseDetection);

        GameObject settingsPanel = Make("Settings", canvas);
        SettingsMenuScript settingsMenu = settingsPanel.AddComponent<SettingsMenuScript>();
        settingsMenu.isGoneWildToggle = Make("WILD MODE", settingsPanel.transform).AddComponent<Toggle>();
        settingsMenu.shopManager = shopManager;
        // Links scripts across objects: SETTING holds a reference to the Settings panel's menu
        // script.
        settings.settingsMenuScript = settingsMenu;
        MakeButton("Reset All Data", settingsPanel.transform, settings.resetAllData);

        GameObject achievements = Make("Achievements", canvas);
        achievements.AddComponent<AchievementsManager>();
        Transform content = Make("Achievements Content", achievements.transform).transform;
        // Makes 21 entries named "Item (0)" to "Item (20)", each with Frames, Image, Heading and
        // Content children in that order.
        for (int i = 0; i < 21; i++)
        {
            Transform item = Make("Item (" + i + ")", content).transform;
            Make("Frames", item).AddComponent<Image>();
            Make("Image", item).AddComponent<Image>();
            Label("Heading", item, "");
            Label("Content", item, "");
        }
    }

    public static void BuildGame()
    {
        Setting();
        Transform prefabs = Make("Prefabs").transform;
        // Deactivated before any prefab is added, so every prefab child is inactive in hierarchy
        // and never wakes; a copy from Instantiate is a root of its own, active as its original.
        prefabs.gameObject.SetActive(false);
        GameObject pipe = Make("Pipe", prefabs);
        pipe.AddComponent<PipeMoveScript>().defaultPipeMoveSpeed = 10;
        // Boxes 4 wide and 20 tall centred at y 15 and y -15 span 5 to 25 and -25 to -5, leaving
        // the gap from -5 to 5 that the 1 by 10 Middle box fills.
        Box("Top Pipe", pipe.transform, 15, new Vector2(4, 20));
        Box("Bottom Pipe", pipe.transform, -15, new Vector2(4, 20));
        BoxCollider2D middle = Box("Middle", pipe.transform, 0, new Vector2(1, 10));
        middle.isTrigger = true;
        // Of the three boxes only Middle is a trigger; its script carries a score increment of 1.
        middle.gameObject.AddComponent<PipeMiddleScript>().scoreIncrement = 1;
        GameObject coin = Make("Coin", prefabs);
        coin.AddComponent<CoinScript>();
        coin.AddComponent<CircleCollider2D>().isTrigger = true;
        CloudMoveScript cloud = Make("Cloud", prefabs).AddComponent<CloudMoveScript>();
        cloud.minCloudMoveSpeed = 1;
        cloud.maxCloudMoveSpeed = 3;
        cloud.minCloudSize = 1;
        cloud.maxCloudSize = 3;

        // The logic updates before the bird, so the Space press that starts the run also flaps.
        GameObject logicObject = Make("Logic Manager");
        logicObject.tag = "Logic";
        LogicScript logic = logicObject.AddComponent<LogicScript>();
        GameObject gameEventObject = Make("Game Event");
        gameEventObject.tag = "Game Event";
        GameEventScript gameEvent = gameEventObject.AddComponent<GameEventScript>();
        gameEvent.logic = logic;
        gameEvent.defaultActivateScore_gravityControl = 15;
        gameEvent.scoreStartRotate = 20;
        gameEvent.rotateProb = 0.7f;
        gameEvent.scoreStartToSpeedUp = 10;
        gameEvent.scoreToSpeed = 10;
        gameEvent.speedIncrementEachTime = 2;
        // logic and gameEvent refer to each other; setting both sides here is fine, since no
        // script has woken yet.
        logic.gameEvent = gameEvent;

        SoundEffectsPlayer sfxPlayer = Make("Sound Effects").AddComponent<SoundEffectsPlayer>();
        sfxPlayer.audioSource = sfxPlayer.gameObject.AddComponent<AudioSource>();
        SoundEffectsPlayerOneShot sfxPlayerOneShot = Make("Sound Effects One Shot").AddComponent<SoundEffectsPlayerOneShot>();
        sfxPlayerOneShot.audioSource = sfxPlayerOneShot.gameObject.AddComponent<AudioSource>();
        // gameEvent gets the first player only; the bird below gets both.
        gameEvent.sfxplayer = sfxPlayer;

        // Made after Logic Manager and Game Event, so it comes later in the root list that Update
        // walks; moving it up would break the order noted above.
        GameObject birdObject = Make("Bird");
        birdObject.tag = "Bird";
        BirdScript bird = birdObject.AddComponent<BirdScript>();
        bird.birdRigidBody = birdObject.AddComponent<Rigidbody2D>();
        // Rigidbody gravity is zeroed; the bird script carries its own birdGravity of 4.
        bird.birdRigidBody.gravityScale = 0;
        birdObject.AddComponent<CircleCollider2D>();
        birdObject.AddComponent<SpriteRenderer>();
        bird.gameEvent = gameEvent;
        bird.sfxplayer = sfxPlayer;
        bird.sfxplayer_oneshot = sfxPlayerOneShot;
        bird.flapStrength = 18;
        bird.birdGravity = 4;
        bird.maxRotation = 30;
        // Transform.eulerAngles keeps angles in 0 to 360, where 300 is the same turn as -60:
        // Wrap(-60) = (-60 % 360 + 360) % 360 = 300.
        bird.minRotation = 300;
        bird.rotateUpStrength = 200;
        gameEvent.bird = bird;

        // The spawners sit at x 30 and x 40, the cloud one also at y 8, to the right of the origin
        // where the bird is made.
        PipeSpawnScript pipeSpawner = Make("Pipe Spawner", null, 30).AddComponent<PipeSpawnScript>();
        pipeSpawner.pipe = pipe;
        pipeSpawner.logic = logic;
        pipeSpawner.gameEvent = gameEvent;
        pipeSpawner.defaultSpawnRate = 2;
        pipeSpawner.heightOffset = 6;
        CoinSpawnScript coinSpawner = Make("Coin Spawner", null, 40).AddComponent<CoinSpawnScript>();
        coinSpawner.coin = coin;
        coinSpawner.bird = bird;
        coinSpawner.logic = logic;
        coinSpawner.gameEvent = gameEvent;
        // The coin spawner is handed the pipe spawner too, so it has to be built after it.
        coinSpawner.pipeSpawner = pipeSpawner;
        coinSpawner.coinHeightOffset = 8;
        CloudSpawnScript cloudSpawner = Make("Cloud Spawner", null, 40, 8).AddComponent<CloudSpawnScript>();
        cloudSpawner.cloud = cloud.gameObject;
        cloudSpawner.logic = logic;

        Transform canvas = Make("Canvas").transform;
        logic.scoreText = Label("Score", canvas, "0");
        logic.highestScoreText = Label("Highest Score", canvas, "");
        logic.coinEarnedText = Label("Coins", canvas, "");
        logic.pressSpaceToBegin_guide = Label("Press Space To Begin", canvas, "PRESS SPACE TO BEGIN").gameObject;
        gameEvent.antiGravityWarningText = Label("Gravity Warning", canvas, "");
        // The warning's object field and text field point at the same label; it starts hidden, as
        // do the notice and speed-up labels below.
        gameEvent.antiGravityWarning = gameEvent.antiGravityWarningText.gameObject;
        gameEvent.antiGravityWarning.SetActive(false);
        gameEvent.antiGravityNoticeText = Label("Gravity Notice", canvas, "GRAVITY CHANGE!!!");
        gameEvent.antiGravityNotice = gameEvent.antiGravityNoticeText.gameObject;
        gameEvent.antiGravityNotice.SetActive(false);
        gameEvent.speedUpNotice = Label("Speed Up Notice", canvas, "").gameObject;
        gameEvent.speedUpNotice.SetActive(false);
        IconManagerScript icons = Make("Icon Manager").AddComponent<IconManagerScript>();
        icons.logic = logic;
        icons.gameEvent = gameEvent;
        icons.gravity_up = Make("Gravity Up", canvas);
        icons.gravity_down = Make("Gravity Down", canvas);

        logic.gameOverScreen = Make("Game Over Screen", canvas);
        logic.awardText = Label("Award", logic.gameOverScreen.transform, "");
        // Restart and Menu sit under the Game Over Screen, which is hidden below, so Find and the
        // click command cannot reach them until the screen is shown.
        MakeButton("Restart", logic.gameOverScreen.transform, logic.restartGame);
        MakeButton("Menu", logic.gameOverScreen.transform, logic.backToMainMenu);
        logic.gameOverScreen.SetActive(false);
    }

    // The "SETTING" object that each scene holds.
    private static SettingsScript Setting()
    {
        GameObject setting = Make("SETTING");
        setting.tag = "Settings";
        return setting.AddComponent<SettingsScript>();
    }

    private static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject gameObject = new GameObject(name);
        // Setting parent moves the object from the root list into the parent's children; with null
        // it stays a root but is re-added at the end of the list.
        gameObject.transform.parent = parent;
        // Set after the parent, so x and y are relative to it; for a root they are the world
        // position.
        gameObject.transform.localPosition = new Vector3(x, y, 0);
        return gameObject;
    }

    private static Text Label(string name, Transform parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static Button MakeButton(string name, Transform parent, UnityAction onClick)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    private static BoxCollider2D Box(string name, Transform parent, float y, Vector2 size)
    {
        // x is always 0: a box is offset only vertically from its parent.
        BoxCollider2D box = Make(name, parent, 0, y).AddComponent<BoxCollider2D>();
        box.size = size;
        return box;
    }

    // An entry of the skin choice holds a button that loads its skin.
    private static GameObject SkinEntry(string name, Transform parent)
    {
        Button button = Make("Button", Make(name, parent).transform).AddComponent<Button>();
        button.onClick.AddListener(button.gameObject.AddComponent<SkinLoadScript>().loadSkin);
        // Returns the entry object, the Button's parent, which is what skinChooseFrame collects.
        return button.transform.parent.gameObject;
    }
}
