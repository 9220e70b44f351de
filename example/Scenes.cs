/*
 * Builds each scene in code. Register maps build indices 0, 1, 2, 5 and 6 to builder methods, and
 * Engine.LoadScene clears the old objects and calls the builder for its index. A builder creates
 * GameObjects, which the GameObject constructor adds to Engine.objects, then adds components and
 * sets their fields directly, as an inspector would. Make gives every object its position and a
 * localScale equal to its width and height, which is also the box a Collider2D on it covers.
 * Objects that scripts copy at run time are made by Prefab and stay inactive.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The game's scenes, built in code as their scene files would hold them, each under its build index.
public static class Scenes
{
    /// <summary>
    /// Must run before the first Engine.LoadScene, which looks the index up in Engine.scenes.
    /// </summary>
    public static void Register()
    {
        Engine.scenes[0] = Menu;
        Engine.scenes[1] = Story;
        Engine.scenes[2] = Pong;
        Engine.scenes[5] = Result;
        Engine.scenes[6] = Match;
    }

    static void Menu()
    {
        SceneSwitcher switcher = new GameObject("SceneSwitcher").AddComponent<SceneSwitcher>();
        // An inactive Click object with an AudioSource and DestroySound; every menu button holds
        // this same object as PlayAudio.audioObject.
        GameObject click = Prefab("Click", 1);
        click.AddComponent<AudioSource>();
        click.AddComponent<DestroySound>();
        // The buttons sit at y 2, 0 and -2 and are one unit high, so they span 1.5 to 2.5, -0.5 to
        // 0.5 and -2.5 to -1.5 and do not overlap.
        MenuButton("Story", 2, click, () => switcher.OpenScene(1));
        MenuButton("Pong", 0, click, () => switcher.OpenScene(2));
        MenuButton("Quit", -2, click, switcher.ExitGame);
    }

    /// <summary>
    /// Listeners run in the order they were added, so DropAudio is called before the open action on
    /// every click.
    /// </summary>
    static void MenuButton(string name, float y, GameObject click, Action open)
    {
        PlayAudio playAudio = Make(name, 0, y, 3, 1).AddComponent<PlayAudio>();
        playAudio.audioObject = click;
        Button button = playAudio.gameObject.AddComponent<Button>();
        button.onClick.AddListener(playAudio.DropAudio);
        button.onClick.AddListener(open);
    }

    static void Story()
    {
        GameObject dialog = new GameObject("Dialog");
        DialogSystem dialogSystem = dialog.AddComponent<DialogSystem>();
        // Two AudioSources on one object: GetComponents returns them in the order added, so they
        // are told apart as index 0 and 1, the index AudioSource.Play prints.
        dialog.AddComponent<AudioSource>();
        dialog.AddComponent<AudioSource>();
        dialogSystem.textDisplay = Text("DialogText", 0, 1);
        dialogSystem.sentences = new[] { "Two pads guard the arena.", "Only one will stand.", "Fight!" };
        dialogSystem.typingSpeed = 0.05f;
        dialogSystem.continueButton = ButtonObject("Continue", 3, -3, dialogSystem.SentenceIterate);
        // Continue starts inactive, so the console click command cannot reach it until
        // SetActive(true) is called on it; Skip stays active from the start.
        dialogSystem.continueButton.SetActive(false);
        ButtonObject("Skip", -3, -3, dialogSystem.Skip);
    }

    static void Pong()
    {
        MainCamera();
        MoveCharacter moveCharacter = new GameObject("MoveCharacter").AddComponent<MoveCharacter>();
        moveCharacter.timeText = Text("Time", 0, 4.6f);

        // The top paddle is 2 wide and 0.3 high at y 3.5, so its collider spans x -1 to 1 and y
        // 3.35 to 3.65.
        ScoreTopPlayer top = Make("PlayerTwo", 0, 3.5f, 2, 0.3f).AddComponent<ScoreTopPlayer>();
        top.tScore = Text("TopScore", -7, 4.6f);
        top.tStamina = Text("TopStamina", 7, 4.6f);
        top.topArrow = Make("TopArrow", 0, 2.8f, 1, 0.2f);
        // The arrow's SpriteRenderer starts disabled, so show marks it "hidden" even though the
        // object is active.
        top.topArrow.AddComponent<SpriteRenderer>().enabled = false;
        // Paddle tags the player object "Paddle", gives it a collider and returns a new
        // AudioSource that becomes its hit sound.
        top.pongHitSound = Paddle(top.gameObject);
        moveCharacter.topPlayer = top.gameObject;

        ScoreBottomPlayer bottom = Make("PlayerOne", 0, -3.5f, 2, 0.3f).AddComponent<ScoreBottomPlayer>();
        bottom.bScore = Text("BottomScore", -7, -4.6f);
        bottom.bStamina = Text("BottomStamina", 7, -4.6f);
        bottom.bottomArrow = Make("BottomArrow", 0, -2.8f, 1, 0.2f);
        bottom.bottomArrow.AddComponent<SpriteRenderer>().enabled = false;
        bottom.pongHitSound = Paddle(bottom.gameObject);
        moveCharacter.bottomPlayer = bottom.gameObject;

        // An inactive prefab, so Engine.Frames neither moves nor collides it; its Rigidbody2D
        // velocity starts at zero.
        GameObject pong = Prefab("Pong", 0.3f);
        pong.tag = "Pong";
        PongBallMovement pongBallMovement = pong.AddComponent<PongBallMovement>();
        pongBallMovement.speed = 5;
        pongBallMovement.rb = pong.AddComponent<Rigidbody2D>();
        pong.AddComponent<Collider2D>();
        moveCharacter.pong = pong;

        // Walls 0.4 thick at y ±4.8 and x ±9 leave a field of x -8.8 to 8.8 and y -4.6 to 4.6. The
        // 17.6-wide top and bottom walls end exactly at the side walls' inner faces.
        Wall("TopBoundary", "TB", 0, 4.8f, 17.6f, 0.4f);
        Wall("BottomBoundary", "TB", 0, -4.8f, 17.6f, 0.4f);
        Wall("LeftWall", "LR", -9, 0, 0.4f, 10);
        Wall("RightWall", "LR", 9, 0, 0.4f, 10);
    }

    static AudioSource Paddle(GameObject player)
    {
        player.tag = "Paddle";
        player.AddComponent<Collider2D>();
        return player.AddComponent<AudioSource>();
    }

    static void Wall(string name, string tag, float x, float y, float width, float height)
    {
        GameObject wall = Make(name, x, y, width, height);
        wall.tag = tag;
        wall.AddComponent<Collider2D>();
    }

    static void Result()
    {
        DisplayResult displayResult = new GameObject("Result").AddComponent<DisplayResult>();
        displayResult.resultText = Text("ResultText", 0, 1);
        displayResult.backButton = ButtonObject("Back", 0, -2, displayResult.ChangeScene);
    }

    static void Match()
    {
        MainCamera();
        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.time = 2;
        gameManager.tHealth = Text("UpHealth", -7, 4.5f);
        gameManager.tStamina = Text("UpStamina", 7, 4.5f);
        gameManager.bHealth = Text("DownHealth", -7, -4.5f);
        gameManager.bStamina = Text("DownStamina", 7, -4.5f);
        gameManager.ms = Text("Clock", -8, 0);

        // Both pads are tagged "Player", are 2 by 0.3 with speed 8, and differ only in y and the
        // isUp flag.
        Pad("UpPad", 4, true);
        Pad("DownPad", -4, false);

        // The ball has no Rigidbody2D, so the engine neither moves it by velocity nor flips that
        // velocity on contact. Its collider is a trigger, so overlaps reach it as
        // OnTriggerEnter2D. Its AudioSources are index 0 for pongHitSound and 1 for panHitSound.
        BallMovement ball = Make("Ball", 0, 0, 0.3f, 0.3f).AddComponent<BallMovement>();
        ball.speed = 4;
        ball.direction = new Vector2(0.5f, 1);
        ball.pongHitSound = ball.gameObject.AddComponent<AudioSource>();
        ball.panHitSound = ball.gameObject.AddComponent<AudioSource>();
        ball.gameObject.AddComponent<Collider2D>().isTrigger = true;

        // Strips 17.8 wide and 0.5 high at y ±4.75 cover y 4.5 to 5.0 and -5.0 to -4.5, as
        // triggers.
        Status("UpStatus", 4.75f);
        Status("DownStatus", -4.75f);

        // One inactive FireBall prefab serves both arrows as their bullet.
        GameObject fireBall = Prefab("FireBall", 0.3f);
        FireballMovement fireballMovement = fireBall.AddComponent<FireballMovement>();
        fireballMovement.rb = fireBall.AddComponent<Rigidbody2D>();
        fireBall.AddComponent<Collider2D>().isTrigger = true;

        // A turn of 270 maps the arrow's right vector (1, 0) to (0, -1), pointing down, and a turn
        // of 90 maps it to (0, 1), pointing up.
        TopArrow topArrow = Arrow("TopArrow", 3.2f, 270).AddComponent<TopArrow>();
        topArrow.launchSound = topArrow.gameObject.AddComponent<AudioSource>();
        topArrow.speed = 90;
        topArrow.bullet = fireBall;
        BottomArrow bottomArrow = Arrow("BottomArrow", -3.2f, 90).AddComponent<BottomArrow>();
        bottomArrow.launchSound = bottomArrow.gameObject.AddComponent<AudioSource>();
        bottomArrow.speed = 90;
        bottomArrow.bullet = fireBall;

        Bar("UpHealthBar", -5, 4.5f, true, true);
        Bar("UpStaminaBar", 5, 4.5f, true, false);
        Bar("DownHealthBar", -5, -4.5f, false, true);
        Bar("DownStaminaBar", 5, -4.5f, false, false);
    }

    static void Pad(string name, float y, bool isUp)
    {
        GameObject pad = Make(name, 0, y, 2, 0.3f);
        pad.tag = "Player";
        PadMovement padMovement = pad.AddComponent<PadMovement>();
        padMovement.isUp = isUp;
        padMovement.speed = 8;
        pad.AddComponent<Collider2D>();
    }

    static void Status(string name, float y)
    {
        GameObject status = Make(name, 0, y, 17.8f, 0.5f);
        status.tag = "Status";
        status.AddComponent<Collider2D>().isTrigger = true;
    }

    /// <summary>
    /// The head is made at the origin and then parented. Setting parent keeps its stored local
    /// position of (0, 0), so it sits at the arrow's centre and moves with it.
    /// </summary>
    static GameObject Arrow(string name, float y, float angle)
    {
        GameObject arrow = Make(name, 0, y, 1, 0.2f);
        arrow.transform.Rotate(new Vector3(0, 0, angle));
        arrow.AddComponent<SpriteRenderer>();
        GameObject head = Make(name + "Head", 0, 0, 0.3f, 0.3f);
        head.transform.parent = arrow.transform;
        head.AddComponent<SpriteRenderer>();
        return arrow;
    }

    /// <summary>
    /// A 1 by 0.2 object whose GameUI gets two flags; the four calls in Match use every combination
    /// of them.
    /// </summary>
    static void Bar(string name, float x, float y, bool isUp, bool isHealth)
    {
        GameUI gameUI = Make(name, x, y, 1, 0.2f).AddComponent<GameUI>();
        gameUI.isUp = isUp;
        gameUI.isHealth = isHealth;
    }

    /// <summary>
    /// The MainCamera tag and the Camera component are what Camera.main looks for.
    /// </summary>
    static void MainCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
    }

    /// <summary>
    /// Collider2D.bounds takes position as its centre and localScale as its size, so width and
    /// height also set the collision box.
    /// </summary>
    static GameObject Make(string name, float x, float y, float width, float height)
    {
        GameObject made = new GameObject(name);
        made.transform.position = new Vector3(x, y, 0);
        made.transform.localScale = new Vector3(width, height, 1);
        return made;
    }

    // A prefab is an inactive object that the scene holds aside for Instantiate.
    static GameObject Prefab(string name, float size)
    {
        // Inactive objects are skipped by Engine.Frames and by the show and click commands until
        // they are activated.
        GameObject prefab = Make(name, 0, 0, size, size);
        prefab.SetActive(false);
        return prefab;
    }

    static TextMeshProUGUI Text(string name, float x, float y)
    {
        return Make(name, x, y, 1, 1).AddComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// Returns the object rather than the Button so callers can store it or call SetActive on it.
    /// </summary>
    static GameObject ButtonObject(string name, float x, float y, Action click)
    {
        GameObject button = Make(name, x, y, 2, 1);
        button.AddComponent<Button>().onClick.AddListener(click);
        return button;
    }
}
