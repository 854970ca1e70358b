// The engine's part, for the start and the tests: builds the game's scene in code from src/'s
// classes and the stand-ins, with the wiring and values that the inspector would hold, and hands
// back its objects. Engine.Load() then loads it.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    public GameObject camera, cliffs, start, playButton, logo, play, game, scoreLabel, tap, diver, flash, bubbles;
    public GameObject gameOver, popup, replay, score, best, newBest, menu, rate, leaderboard, shop;
    public GameObject obstacle, fishLeft, fishRight, pearl, backgroundFish, bubble;
    public Purchase[] purchases;

    /// <summary>
    /// The parent setter keeps the world position, so the local position is zeroed afterwards to
    /// put the child at its parent's origin. Activity is set last, once the object hangs in place.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            made.transform.parent = parent.transform;
            made.transform.localPosition = Vector3.zero;
        }
        made.SetActive(active);
        return made;
    }

    // A prefab: an inactive object that never runs itself; pools copy it.
    static GameObject Falling(string name, string tag, int startX, float speedMultiplier, float width, float height)
    {
        GameObject prefab = Make(name, null, false, tag);
        MovingObstacle moving = prefab.AddComponent<MovingObstacle>();
        moving.startX = startX;
        moving.speedMultiplier = speedMultiplier;
        // The collider box is width by height: 1 × 1 for obstacles, 1 × 0.6 for fish, 0.5 × 0.5
        // for pearls.
        prefab.AddComponent<PolygonCollider2D>().size = new Vector2(width, height);
        prefab.AddComponent<tk2dSprite>();
        return prefab;
    }

    /// <summary>
    /// A click sends the method named by onClick to target; Play and Replay both go to the Play
    /// object.
    /// </summary>
    static GameObject Button(string name, GameObject parent, GameObject target, string onClick)
    {
        GameObject button = Make(name, parent);
        button.AddComponent<tk2dSprite>();
        tk2dUIItem item = button.AddComponent<tk2dUIItem>();
        item.sendMessageTarget = target;
        item.SendMessageOnClickMethodName = onClick;
        button.AddComponent<JellyButton>();
        return button;
    }

    public static Scene Build()
    {
        Scene s = new Scene();
        s.obstacle = Falling("obstacle", "Obstacle", 0, 1f, 1f, 1f);
        // Fish get startX -1 and 1 and a speed multiplier of 1.5, against 1 for obstacles and
        // pearls.
        s.fishLeft = Falling("fish-left", "Obstacle", -1, 1.5f, 1f, 0.6f);
        s.fishRight = Falling("fish-right", "Obstacle", 1, 1.5f, 1f, 0.6f);
        s.pearl = Falling("pearl", "MG2Shell", 0, 1f, 0.5f, 0.5f);
        s.backgroundFish = Make("background-fish", null, false);
        s.backgroundFish.AddComponent<tk2dSprite>();
        s.bubble = Make("bubble", null, false);
        s.bubble.AddComponent<tk2dSprite>();

        // Tagged MainCamera and placed at z -10, so it looks at the scene at z 0.
        s.camera = Make("Camera", null, true, "MainCamera");
        s.camera.transform.position = new Vector3(0, 0, -10);
        s.camera.AddComponent<Camera>();
        s.camera.AddComponent<tk2dCamera>();
        s.camera.AddComponent<LeaderBoards>();
        s.camera.AddComponent<Startup>();

        s.cliffs = Make("Cliffs");
        // The cliffs get a material of their own, whose texture offset the test sets and reads
        // back.
        s.cliffs.AddComponent<Renderer>().sharedMaterial = new Material();
        s.cliffs.AddComponent<CliffScroller>();
        Make("Background").AddComponent<BGFishSpawner>().fish = s.backgroundFish;

        s.play = Make("Play");
        Play play = s.play.AddComponent<Play>();
        s.start = Make("Start");
        s.playButton = Button("PlayButton", s.start, s.play, "onClickStart");
        s.logo = Make("Logo", s.start);
        s.logo.AddComponent<tk2dUIItem>();

        s.gameOver = Make("GameOver");
        // Game starts inactive, so its spawners and the score label only run once Play shows it.
        s.game = Make("Game", null, false);
        s.scoreLabel = Make("Score", s.game, false, "SCORE");
        // Set after Make, which zeroes the local position. The pearl test expects a scored pearl
        // to end at this (0, 4.5).
        s.scoreLabel.transform.localPosition = new Vector3(0, 4.5f);
        s.scoreLabel.AddComponent<TextMeshPro>();
        s.tap = Make("TapToStart", s.game);
        s.tap.AddComponent<tk2dSprite>();

        s.diver = Make("Diver");
        // Replay is expected to bring the diver back to this y of -3.89.
        s.diver.transform.position = new Vector3(0, -3.89f);
        s.diver.AddComponent<CircleCollider2D>().size = new Vector2(0.8f, 0.8f);
        s.diver.AddComponent<tk2dSprite>();
        GameObject middle = Make("Middle", s.diver);
        middle.AddComponent<tk2dSprite>();
        s.bubbles = Make("Bubbles", s.diver);
        s.bubbles.AddComponent<SwimmerBubbles>().bubble = s.bubble;
        s.flash = Make("Flash");
        // Alpha 0: the flash starts invisible.
        s.flash.AddComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
        Swimmer swimmer = s.diver.AddComponent<Swimmer>();
        swimmer.tap = s.tap;
        swimmer.score = s.scoreLabel;
        swimmer.game = s.game;
        swimmer.flash = s.flash;
        swimmer.bubbles = s.bubbles;
        swimmer.middle = middle;

        // All three spawners sit on the inactive Game object and share the diver as krunchi.
        PearlDiverObstacleSpawner obstacles = s.game.AddComponent<PearlDiverObstacleSpawner>();
        obstacles.gameover = s.gameOver;
        obstacles.krunchi = s.diver;
        obstacles.obstacles = new[] { s.obstacle };
        PearlDiverPearlSpawner pearls = s.game.AddComponent<PearlDiverPearlSpawner>();
        pearls.krunchi = s.diver;
        pearls.pearls = new[] { s.pearl };
        PearlDiverFishSpawner fish = s.game.AddComponent<PearlDiverFishSpawner>();
        fish.krunchi = s.diver;
        fish.fishs = new[] { s.fishLeft, s.fishRight };

        s.popup = Make("Popup", s.gameOver);
        s.replay = Button("Replay", s.popup, s.play, "onClickGameOver");
        s.score = Make("PopupScore", s.popup);
        s.score.AddComponent<TextMeshPro>();
        s.best = Make("Best", s.popup);
        s.best.AddComponent<TextMeshPro>();
        s.newBest = Make("NewBest", s.popup);

        // Menu starts hidden; the tests expect it to be up together with the game-over popup.
        s.menu = Make("Menu", null, false);
        s.rate = Make("Rate", s.menu);
        s.leaderboard = Make("Leaderboard", s.menu);
        Menu menu = s.menu.AddComponent<Menu>();
        menu.musicToggle = Make("Music", s.menu).AddComponent<Image>();
        menu.musicOn = new Sprite { name = "music_on" };
        menu.musicOff = new Sprite { name = "music_off" };
        menu.rate = s.rate;
        menu.ld = s.leaderboard;
        s.menu.AddComponent<CanvasGroup>();
        s.menu.AddComponent<LinkOpener>();

        s.shop = Make("Shop", null, false);
        IAPMenu iap = s.shop.AddComponent<IAPMenu>();
        // This RectTransform replaces the shop's Transform, so it has to come before the buttons
        // below are parented to the shop.
        iap.rect = s.shop.AddComponent<RectTransform>();
        iap.play = s.replay;
        iap.logo = s.logo;
        menu.iap = s.shop;
        // One button per Products value, in enum order, so purchases[i] is the i-th product.
        // Restore reads "Restore"; the others read "..." until a price arrives.
        s.purchases = Array.ConvertAll((Purchase.Products[])Enum.GetValues(typeof(Purchase.Products)), product =>
        {
            GameObject button = Make(product.ToString(), s.shop);
            button.AddComponent<UnityEngine.UI.Button>();
            Purchase purchase = button.AddComponent<Purchase>();
            purchase.price = button.AddComponent<TextMeshProUGUI>();
            purchase.price.text = product == Purchase.Products.restore ? "Restore" : "...";
            purchase.priceList = product;
            return purchase;
        });

        // Every object the popup needs exists by now, so GameOver is wired after them.
        GameOver over = s.gameOver.AddComponent<GameOver>();
        over.popup = s.popup;
        over.play = s.replay;
        over.score = s.score;
        over.best = s.best;
        over.newBest = s.newBest;
        over.menu = s.menu;
        over.gameName = "PearlDiver";

        play.game = s.game;
        play.gameOver = s.gameOver;
        play.start = s.start;
        return s;
    }
}
