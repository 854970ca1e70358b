// One test a job of the game, each on a fresh engine world with the scene that the example builds.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Xunit builds a new instance for each test, so the constructor gives every test a fresh world,
/// the random generator seeded with 3 so that spawns repeat, and console output caught in printed,
/// where the game's audio, ad, billing and leaderboard lines are checked. Dispose puts the real
/// console back. The console and the engine's state are shared by the whole process, so the
/// assembly attribute above keeps tests from running in parallel.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Product id of the second shop entry, purchases[1], which the ad and purchase tests approve
    /// and buy.
    /// </summary>
    const string NoAds2 = "com.valriro.pearldiver.noads2";
    readonly TextWriter stdout = Console.Out;
    readonly StringWriter printed = new StringWriter();
    Scene s;

    public GameTests()
    {
        // Output is redirected before Scene.Build, so anything printed while building or later
        // lands in printed.
        Engine.Reset();
        UnityEngine.Random.InitState(3);
        Console.SetOut(printed);
        s = Scene.Build();
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
    }

    static void Frames(float seconds)
    {
        // One step per sixtieth of a second, rounded to whole frames: 3.5 s is 210 steps and 0.45
        // s is 27.
        for (int i = 0; i < Math.Round(seconds * 60); i++)
            Engine.Step(1 / 60f);
    }

    // Screen pixels of a world point, for the 720x1280 camera of half-height 5.
    static Vector3 Finger(float x, float y)
    {
        // Maps world x from -2.8125 to 2.8125 onto 0 to 720 pixels and world y from -5 to 5 onto 0
        // to 1280. Finger(0, -5) is (360, 0), the bottom centre, and Finger(5, 5) is about (1000,
        // 1280), past the right edge.
        return new Vector3((x / 2.8125f + 1) * 360, (y / 5 + 1) * 640);
    }

    static GameObject[] Active(string name)
    {
        // Only objects active in the hierarchy are found, so a pooled object that went back to its
        // pool drops out; copies made by Instantiate carry the "(Clone)" suffix.
        return UnityEngine.Object.FindObjectsOfType<tk2dSprite>().Select(c => c.gameObject).Where(o => o.name == name).ToArray();
    }

    static string Label(GameObject label)
    {
        return label.GetComponent<TextMeshPro>().text;
    }

    string TakePrinted()
    {
        // Clearing after reading lets the next check see only what was printed since this call.
        string text = printed.ToString();
        printed.GetStringBuilder().Clear();
        return text;
    }

    // Loads, clicks Play and holds the finger at the bottom of the screen.
    void StartRun()
    {
        // Play is clicked only after Load. The first step lets the tap prompt come up, as the Play
        // test checks, and the held button with the finger at the bottom centre starts the run on
        // the second step.
        Engine.Load();
        s.playButton.GetComponent<tk2dUIItem>().SimulateClick();
        Engine.Step(1 / 60f);
        s.diver.SendMessage("onDown");
        Input.mouseHeld = true;
        Input.mousePosition = Finger(0, -5);
        Engine.Step(1 / 60f);
    }

    // Keeps the finger under the first falling clone of the prefab until done() holds.
    void Follow(string prefab, Func<bool> done)
    {
        // Capped at 3600 frames, one minute of game time. The finger stays at the bottom edge and
        // only its x follows the target, so the diver moves under it. The assert after the loop
        // fails the test if done() never held.
        for (int i = 0; i < 60 * 60 && !done(); i++)
        {
            GameObject target = Active(prefab + "(Clone)").FirstOrDefault();
            if (target != null)
                Input.mousePosition = Finger(target.transform.position.x, -5);
            Engine.Step(1 / 60f);
        }
        Assert.True(done());
    }

    [Fact]
    public void StartUpMutesMusicThatIsOffInitialisesPaymentAndShowsTheBannerAfterOneSecond()
    {
        // Music set to 1 means off, as the toggle test shows, so start-up must mute the bus. The
        // 57 frames reach 0.95 s, just before the banner's one second, and the 6 more frames reach
        // 1.05 s, just after it.
        PlayerPrefs.SetInt("Music", 1);
        Engine.Load();
        Frames(0.95f);
        Assert.Contains("Audio: mute bus Music", printed.ToString());
        Assert.Contains("Billing: store connected", printed.ToString());
        Assert.DoesNotContain("banner", printed.ToString());
        Frames(0.1f);
        Assert.Contains("Ads: banner shown at the top", printed.ToString());
    }

    [Fact]
    public void PlayShowsTheGameAndTheFirstTouchStartsARunOfFallingObjectsFromThePools()
    {
        Engine.Load();
        s.playButton.GetComponent<tk2dUIItem>().SimulateClick();
        // The click switches the game on and the start screen off at once, with no step in
        // between.
        Assert.True(s.game.activeSelf);
        Assert.False(s.start.activeSelf);
        Engine.Step(1 / 60f);
        Assert.True(s.tap.activeSelf);
        // Before the first touch the diver is fully transparent, and it turns opaque when the held
        // button starts the run.
        Assert.Equal(0f, s.diver.GetComponent<tk2dSprite>().color.a);

        Input.mouseHeld = true;
        Engine.Step(1 / 60f);
        Assert.False(s.tap.activeSelf);
        Assert.True(s.scoreLabel.activeSelf);
        Assert.Equal("0", Label(s.scoreLabel));
        Assert.Equal(1f, s.diver.GetComponent<tk2dSprite>().color.a);

        // After 210 frames there must be obstacles and pearls below y 10 and fish at either screen
        // edge, with |x| equal to 2.8125, the world half-width that Finger maps onto the screen
        // edges.
        Frames(3.5f);
        Assert.Contains(Active("obstacle(Clone)"), o => o.transform.position.y < 10);
        Assert.Contains(Active("pearl(Clone)"), o => o.transform.position.y < 10);
        GameObject[] fish = Active("fish-left(Clone)").Concat(Active("fish-right(Clone)")).ToArray();
        Assert.NotEmpty(fish);
        Assert.All(fish, f => Assert.Equal(2.8125f, Math.Abs(f.transform.position.x), 3));
        Assert.All(fish, f => Assert.InRange(f.transform.position.y, -10f, 9.9f));
        float lastY = 0;
        // Follows the first fish for up to 6 s until it is switched off. The last y seen while it
        // was active must be close to -10, so it is put away about when it falls below y -10.
        for (int i = 0; i < 6 * 60 && fish[0].activeSelf; i++)
        {
            lastY = fish[0].transform.position.y;
            Engine.Step(1 / 60f);
        }
        Assert.False(fish[0].activeSelf);
        Assert.InRange(lastY, -10.1f, -9.8f);
    }

    [Fact]
    public void DraggingTheDiverFollowsTheFingerInsideItsBoundsAndHoldingRaisesTheSpeed()
    {
        StartRun();
        Swimmer swimmer = s.diver.GetComponent<Swimmer>();
        Frames(2f);
        // Holding for 2 s brings the speed to 3.05, and letting go for 0.5 s leaves it there, so
        // releasing does not slow the diver.
        Assert.Equal(3.05f, swimmer.getSpeed(), 2);
        Input.mouseHeld = false;
        Frames(0.5f);
        Assert.Equal(3.05f, swimmer.getSpeed(), 2);

        Input.mouseHeld = true;
        // Each pair is a finger position and where the diver must be one frame later. The diver
        // sits 2 units above the finger and is clamped to x in [-2.3, 2.3] and y in [-2, 4.5].
        // Finger(5, 5) would put it at (5, 7) and gives (2.3, 4.5); Finger(-5, -5) gives (-2.3,
        // -2) instead of (-5, -3); Finger(1, 0) lies inside and gives (1, 2).
        foreach (Vector3[] move in new[] {
            new[] { Finger(5, 5), new Vector3(2.3f, 4.5f) },
            new[] { Finger(-5, -5), new Vector3(-2.3f, -2f) },
            new[] { Finger(1, 0), new Vector3(1f, 2f) } })
        {
            Input.mousePosition = move[0];
            Engine.Step(1 / 60f);
            Assert.Equal(move[1].x, s.diver.transform.position.x, 3);
            Assert.Equal(move[1].y, s.diver.transform.position.y, 3);
        }
    }

    [Fact]
    public void APearlThatReachesTheDiverScoresFliesToTheLabelAndGoesBackToItsPool()
    {
        StartRun();
        Follow("pearl", () => ObscuredPrefs.GetInt("PearlDiverCurrentScore") == 1);
        // The pearl is counted at once in the stored current score, while an active sprite named
        // "1" appears and the label still reads 0.
        GameObject pearl = Active("1").Single();
        Assert.Contains("Audio: play collect", printed.ToString());
        Assert.Equal("0", Label(s.scoreLabel));

        // 27 frames later that sprite has reached local (0, 4.5) and the label reads 1. After 36
        // more frames it is inactive again, with alpha and scale back at 1.
        Frames(0.45f);
        Assert.Equal(0f, pearl.transform.localPosition.x, 3);
        Assert.Equal(4.5f, pearl.transform.localPosition.y, 3);
        Assert.Equal("1", Label(s.scoreLabel));

        Frames(0.6f);
        Assert.False(pearl.activeSelf);
        Assert.Equal(1f, pearl.GetComponent<tk2dSprite>().color.a);
        Assert.Equal(1f, pearl.GetComponent<tk2dSprite>().scale.x);
    }

    [Fact]
    public void AnObstacleThatReachesTheDiverStopsItAndHalfASecondLaterThePopupIsUp()
    {
        StartRun();
        // The hit is detected as the diver's collider turning off. Speed drops to 3, and the diver
        // sinks 1.2 units over the next 24 frames. The popup is still hidden at 0.4 s and is up,
        // with the menu, at 0.55 s.
        Follow("obstacle", () => !s.diver.GetComponent<CircleCollider2D>().enabled);
        Assert.Contains("Audio: play hit", printed.ToString());
        Assert.Equal(3f, s.diver.GetComponent<Swimmer>().getSpeed());
        float y = s.diver.transform.position.y;

        Frames(0.4f);
        Assert.Equal(y - 1.2f, s.diver.transform.position.y, 2);
        Assert.False(s.gameOver.activeSelf);
        Frames(0.15f);
        Assert.True(s.gameOver.activeSelf);
        Assert.True(s.menu.activeSelf);
    }

    [Fact]
    public void ThePopupCountsUpTheScoreAndOnlyABetterScoreBecomesTheSubmittedBest()
    {
        Engine.Load();
        // The leaderboard is connected first, so the submission can be checked at the end. The
        // popup then opens with a best of 3 and a current score of 8.
        s.camera.GetComponent<LeaderBoards>().connect();
        ObscuredPrefs.SetInt("PearlDiverBestScore", 3);
        ObscuredPrefs.SetInt("PearlDiverCurrentScore", 8);
        s.gameOver.SetActive(true);
        // At 1.3 s the shown score is still counting, between 1 and 7, and no new-best mark shows;
        // by 1.8 s it reads 8, the best becomes 8 and the mark is up.
        Frames(1.3f);
        Assert.InRange(int.Parse(Label(s.score)), 1, 7);
        Assert.False(s.newBest.activeSelf);
        Frames(0.5f);
        Assert.Equal("8", Label(s.score));
        Assert.Equal("8", Label(s.best));
        Assert.True(s.newBest.activeSelf);

        // Reopening with the same 8 counts up to 8 again, but 8 no longer beats the stored best of
        // 8, so the mark stays off and the score is submitted only once.
        s.gameOver.SetActive(false);
        s.gameOver.SetActive(true);
        Frames(2f);
        Assert.Equal("8", Label(s.score));
        Assert.False(s.newBest.activeSelf);
        Assert.Single(Regex.Matches(printed.ToString(), "Leaderboard: submitted 8"));
    }

    [Fact]
    public void ReplayHidesThePopupAndMenuReturnsEveryPooledObjectAndResetsTheDiver()
    {
        StartRun();
        // Plays until an obstacle brings up the popup, then waits 2 more seconds so falling
        // objects are present when Replay is clicked.
        Follow("obstacle", () => s.gameOver.activeSelf);
        Frames(2f);
        Func<MovingObstacle[]> falling = () => UnityEngine.Object.FindObjectsOfType<MovingObstacle>();
        Assert.NotEmpty(falling());
        Input.mouseHeld = false;

        // Everything checked here holds right after the click, with no step: popup and menu
        // hidden, no active MovingObstacle left, tap prompt shown, score label hidden and current
        // score 0. After 0.5 s the diver is back at y -3.89 and transparent, as before a first
        // touch.
        s.replay.GetComponent<tk2dUIItem>().SimulateClick();
        Assert.False(s.gameOver.activeSelf);
        Assert.False(s.menu.activeSelf);
        Assert.Empty(falling());
        Assert.True(s.tap.activeSelf);
        Assert.False(s.scoreLabel.activeSelf);
        Assert.Equal(0, ObscuredPrefs.GetInt("PearlDiverCurrentScore"));
        Frames(0.5f);
        Assert.Equal(-3.89f, s.diver.transform.position.y, 3);
        Assert.Equal(0f, s.diver.GetComponent<tk2dSprite>().color.a);
    }

    [Fact]
    public void TheMusicToggleFlipsTheSettingTheSpriteAndTheBusBothWays()
    {
        Engine.Load();
        s.menu.SetActive(true);
        Menu menu = s.menu.GetComponent<Menu>();
        Assert.Equal("music_on", menu.musicToggle.sprite.name);
        TakePrinted();

        // Music at 0 means on. Each toggle flips the stored value, the sprite name and the mute
        // state of the bus, and TakePrinted limits each check to that toggle's output.
        menu.toggleMusic();
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal("music_off", menu.musicToggle.sprite.name);
        Assert.Contains("Audio: mute bus Music", TakePrinted());
        menu.toggleMusic();
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal("music_on", menu.musicToggle.sprite.name);
        Assert.Contains("Audio: unmute bus Music", TakePrinted());
    }

    [Fact]
    public void EachFifthShowingSwapsRateForLeaderboardAndEveryThirdPlaysAReadyAdUnlessAdsAreRemoved()
    {
        Engine.Load();
        Engine.Step(1 / 60f);
        // One interstitial show happens before the loop. With it, interstitial lines appear only
        // on the third showing (a fetch) and the fourth (a show, then a fetch).
        HZInterstitialAd.show("default");
        s.menu.SetActive(true);
        Menu menu = s.menu.GetComponent<Menu>();
        TakePrinted();
        for (int showing = 1; showing <= 5; showing++)
        {
            menu.show();
            Frames(0.6f);
            // Console.WriteLine ends each line with Environment.NewLine, so on Windows every piece
            // left by the split on '\n' ends in '\r'; the Replace below removes it before
            // comparing.
            string ads = string.Concat(TakePrinted().Split('\n').Where(l => l.StartsWith("Ads: interstitial")));
            // The leaderboard button takes the rate button's place only on the fifth showing, and
            // the menu is interactable 0.6 s after every showing.
            Assert.Equal(showing == 5, s.leaderboard.activeSelf);
            Assert.Equal(showing != 5, s.rate.activeSelf);
            Assert.Equal(showing == 3 ? "Ads: interstitial fetched" : showing == 4 ? "Ads: interstitial shownAds: interstitial fetched" : "", ads.Replace("\r", ""));
            Assert.True(s.menu.GetComponent<CanvasGroup>().interactable);
        }

        // After the second product is approved and bought, three more showings print no
        // interstitial line at all.
        AndroidInAppPurchaseManager.instance.approvePurchase(NoAds2);
        s.purchases[1].purchase();
        for (int showing = 6; showing <= 8; showing++)
        {
            menu.show();
            Frames(0.6f);
        }
        Assert.DoesNotContain("Ads: interstitial", TakePrinted());
    }

    [Fact]
    public void RemoveAdsOpensTheShopWithTheTapsOffAndCloseSlidesItAwayThenTurnsThemOn()
    {
        Engine.Load();
        s.menu.SetActive(true);
        s.menu.GetComponent<Menu>().removeAds();
        // The shop opens at anchored y 1280, one screen height up, and slides to 0 within 0.55 s;
        // meanwhile the replay and logo taps are off.
        RectTransform rect = (RectTransform)s.shop.transform;
        Assert.True(s.shop.activeSelf);
        Assert.False(s.replay.GetComponent<tk2dUIItem>().enabled);
        Assert.False(s.logo.GetComponent<tk2dUIItem>().enabled);
        Assert.Equal(1280f, rect.anchoredPosition.y);
        Frames(0.55f);
        Assert.Equal(0f, rect.anchoredPosition.y, 3);

        // Closing takes more than 0.3 s. At 0.3 s the shop is still up with the taps off; at 0.6 s
        // it is gone, back at 1280, and both taps are on again.
        s.shop.GetComponent<IAPMenu>().close();
        Frames(0.3f);
        Assert.True(s.shop.activeSelf);
        Assert.False(s.logo.GetComponent<tk2dUIItem>().enabled);
        Frames(0.3f);
        Assert.False(s.shop.activeSelf);
        Assert.Equal(1280f, rect.anchoredPosition.y, 3);
        Assert.True(s.replay.GetComponent<tk2dUIItem>().enabled);
        Assert.True(s.logo.GetComponent<tk2dUIItem>().enabled);
    }

    [Fact]
    public void AListedProductShowsOnlyItsPriceNumberAndAnUnlistedOneReadsNoConnection()
    {
        // The product is listed before Load with the price text "$1.99", and its entry shows only
        // the number "1.99"; the purchase test likewise turns "2,99 EUR" into "2,99". An unlisted
        // product reads No Connection with its button off, and purchases[4] is the restore entry.
        AndroidInAppPurchaseManager.instance.listProduct("com.valriro.pearldiver.noads1", "$1.99");
        Engine.Load();
        s.shop.SetActive(true);
        Assert.Equal("1.99", s.purchases[0].price.text);
        Assert.True(s.purchases[0].GetComponent<Button>().interactable);
        Assert.Equal("No Connection", s.purchases[1].price.text);
        Assert.False(s.purchases[1].GetComponent<Button>().interactable);
        Assert.Equal("Restore", s.purchases[4].price.text);
    }

    [Fact]
    public void OnlyAnApprovedPurchaseOrARestoredOwnedProductRemovesTheAds()
    {
        AndroidInAppPurchaseManager.instance.listProduct(NoAds2, "2,99 EUR");
        Engine.Load();
        Engine.Step(1 / 60f);
        s.shop.SetActive(true);
        // Buying a product the store has not approved does not set NoAds, and neither does
        // restoring when nothing is owned; the price stays listed. Once the purchase is approved,
        // buying sets NoAds to 1 and all four product entries read Owned.
        s.purchases[1].purchase();
        s.purchases[4].restore();
        Assert.Equal(0, ObscuredPrefs.GetInt("NoAds"));
        Assert.Equal("2,99", s.purchases[1].price.text);
        AndroidInAppPurchaseManager.instance.approvePurchase(NoAds2);
        s.purchases[1].purchase();
        Assert.Equal(1, ObscuredPrefs.GetInt("NoAds"));
        Assert.All(s.purchases.Take(4), p => Assert.Equal("Owned", p.price.text));

        // Bought before this start, so nothing listened: restore finds it owned.
        Engine.Reset();
        s = Scene.Build();
        // The second world buys before Load, so no listener sees the purchase. NoAds stays 0 until
        // restore reports the product owned.
        AndroidInAppPurchaseManager.instance.approvePurchase(NoAds2);
        AndroidInAppPurchaseManager.instance.purchase(NoAds2);
        Engine.Load();
        Engine.Step(1 / 60f);
        s.shop.SetActive(true);
        Assert.Equal(0, ObscuredPrefs.GetInt("NoAds"));
        s.purchases[4].restore();
        Assert.Equal(1, ObscuredPrefs.GetInt("NoAds"));
        Assert.All(s.purchases.Take(4), p => Assert.Equal("Owned", p.price.text));
    }

    [Fact]
    public void TheFirstLeaderboardTapSignsInSubmitsTheBestAndOpensTheBoardAndAFailedSignInCanBeRetried()
    {
        Engine.Load();
        ObscuredPrefs.SetInt("PearlDiverBestScore", 7);
        s.menu.SetActive(true);
        Menu menu = s.menu.GetComponent<Menu>();
        // The next sign-in fails with code 4: the failure is printed and nothing is submitted or
        // shown. The second tap signs in, submits the best of 7 and shows the board; the third tap
        // only shows the board, with no sign-in line.
        GooglePlayConnection.instance.failNextWithCode = 4;
        menu.showLeaderboards();
        Assert.Contains("Connection failed with code: 4", printed.ToString());
        Assert.DoesNotContain("Leaderboard:", TakePrinted());

        menu.showLeaderboards();
        Assert.Contains("Leaderboard: submitted 7", printed.ToString());
        Assert.Contains("Leaderboard: shown, best 7", TakePrinted());
        menu.showLeaderboards();
        Assert.DoesNotContain("signed in", printed.ToString());
        Assert.Contains("Leaderboard: shown, best 7", printed.ToString());
    }

    [Fact]
    public void TheLinksOpenTheFacebookAppWhenInstalledElseTheBrowserAndTheStorePages()
    {
        Engine.Load();
        s.menu.SetActive(true);
        Menu menu = s.menu.GetComponent<Menu>();
        // Without the app's package installed, the first call opens the browser page; once the
        // package is in the installed list among others, the second call opens the app page. The
        // expected list also fixes the order of the rate, store search and other game links.
        menu.openFacebook();
        AndroidDevice.instance.installedPackages.AddRange(new[] { "com.example.other", "com.facebook.katana" });
        menu.openFacebook();
        menu.rateApp();
        menu.openAppstore();
        s.gameOver.GetComponent<GameOver>().openKrunchi();
        Assert.Equal(new[] {
            "OpenURL: http://www.facebook.com/123456789012345", "OpenURL: fb://page/123456789012345",
            "OpenURL: market://details?id=com.ValriRo.PearlDiver", "OpenURL: market://search?q=ValriRo",
            "OpenURL: market://details?id=com.Priterio.Krunchi" },
            printed.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("OpenURL")));
    }

    [Fact]
    public void ABackgroundSchoolOfTenCrossesAndReturnsAndTheBubblesLeaveTheDiverAndFade()
    {
        Engine.Load();
        GameObject bubble = null;
        // No frame cap here: the test waits as long as it takes for the first bubble.
        while (bubble == null)
        {
            Engine.Step(1 / 60f);
            bubble = Active("bubble(Clone)").FirstOrDefault();
        }
        // The bubble starts within 0.3 of x 0, at y -3.39. 15 frames later it is near y -4.14 with
        // alpha near 0.5, both to one decimal, and within 18 more frames it is inactive.
        Assert.InRange(bubble.transform.position.x, -0.3f, 0.3f);
        Assert.Equal(-3.39f, bubble.transform.position.y, 3);
        Frames(0.25f);
        Assert.Equal(-4.14f, bubble.transform.position.y, 1);
        Assert.Equal(0.5f, bubble.GetComponent<tk2dSprite>().color.a, 1);
        for (int i = 0; i < 18 && bubble.activeSelf; i++)
            Engine.Step(1 / 60f);
        Assert.False(bubble.activeSelf);

        // Waits up to 16 s for a school. It must have ten fish facing one way, with sprite names
        // sharing the prefix, all starting 4.5 to 7.5 units out on one side, the side mirrored
        // when flipped.
        GameObject[] school = Active("background-fish(Clone)");
        for (int i = 0; i < 16 * 60 && school.Length == 0; i++)
        {
            Engine.Step(1 / 60f);
            school = Active("background-fish(Clone)");
        }
        Assert.Equal(10, school.Length);
        bool flip = school[0].GetComponent<tk2dSprite>().FlipX;
        Assert.All(school, f => Assert.Equal(flip, f.GetComponent<tk2dSprite>().FlipX));
        Assert.All(school, f => Assert.StartsWith("background-fish_", f.GetComponent<tk2dSprite>().spriteName));
        Assert.All(school, f => Assert.InRange(flip ? -f.transform.position.x : f.transform.position.x, 4.5f, 7.5f));
        float[] lastX = new float[10];
        bool[] back = new bool[10];
        // For 546 frames (9.1 s) each fish's x is recorded while it is active. back[j] stays true
        // once set, so lastX keeps the x of the fish's last active frame. Every fish must go
        // inactive, at x 6 when flipped or -6 otherwise, within 0.1.
        for (int i = 0; i < 9.1f * 60; i++)
        {
            for (int j = 0; j < 10; j++)
                if (!(back[j] |= !school[j].activeSelf))
                    lastX[j] = school[j].transform.position.x;
            Engine.Step(1 / 60f);
        }
        Assert.All(back, Assert.True);
        Assert.All(lastX, x => Assert.Equal(flip ? 6f : -6f, x, 0.1f));
    }

    [Fact]
    public void TheCliffsScrollAndAreRestoredAndAJellyButtonPulsesUntilPressed()
    {
        Material material = s.cliffs.GetComponent<Renderer>().sharedMaterial;
        // The offset is set before Load, so the test can see it restored when the cliffs are
        // switched off.
        material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.1f));
        tk2dSprite jelly = s.playButton.GetComponent<tk2dSprite>();
        Engine.Load();
        float widest = 1, lowest = 1;
        Vector3 pressed = Vector3.zero;
        // Runs 390 frames (6.5 s): the offset y must read -0.2 after 60 frames and -0.3 at the
        // end, while x stays 0.5. The button's scale peaks at 1.1 in x and dips to 0.9 in y, and
        // from the press at frame 210 it must not change, compared as two-decimal text.
        for (int frame = 1; frame <= 390; frame++)
        {
            Engine.Step(1 / 60f);
            if (frame == 60)
                Assert.Equal(-0.2f, material.GetTextureOffset("_MainTex").y, 2);
            if (frame == 210)
            {
                s.playButton.SendMessage("onDown");
                pressed = jelly.scale;
            }
            if (frame > 210)
                Assert.Equal(pressed.ToString(), jelly.scale.ToString());
            widest = Math.Max(widest, jelly.scale.x);
            lowest = Math.Min(lowest, jelly.scale.y);
        }
        Assert.Equal(1.1f, widest, 2);
        Assert.Equal(0.9f, lowest, 2);
        Assert.Equal(-0.3f, material.GetTextureOffset("_MainTex").y, 2);
        Assert.Equal(0.5f, material.GetTextureOffset("_MainTex").x);

        // Switching the cliffs off puts the offset back to (0.5, 0.1) at once.
        s.cliffs.SetActive(false);
        Assert.Equal(0.1f, material.GetTextureOffset("_MainTex").y);
        Assert.Equal(0.5f, material.GetTextureOffset("_MainTex").x);
    }

    [Fact]
    public void PoolsRefuseASecondPoolOfANameGrowToTheirMaximumAndFallingObjectsRerollOffOthers()
    {
        Engine.Load();
        s.playButton.GetComponent<tk2dUIItem>().SimulateClick();
        Engine.Step(1 / 60f);
        ObjectPoolingManager pools = ObjectPoolingManager.Instance;
        // A second pool for the obstacle prefab is refused. The pool hands out at most 15 distinct
        // obstacles, and the sixteenth request gives null.
        Assert.False(pools.CreatePool(s.obstacle, 1, 1));
        GameObject[] taken = Enumerable.Range(0, 16).Select(i => pools.GetObject("obstacle")).ToArray();
        Assert.Equal(15, taken.Take(15).Distinct().Count(o => o != null));
        Assert.Null(taken[15]);
        s.game.GetComponent<PearlDiverObstacleSpawner>().go();
        Frames(3f);
        // An obstacle taken from the pool and then deactivated is still a child of the game object
        // 3 s later.
        taken[1].SetActive(false);
        Frames(3f);
        Assert.Equal(s.game.transform, taken[1].transform.parent);

        // The blocker stands at (-0.5, 10) with a 4 by 1 collider. init must place the new
        // obstacle where the two bounds do not meet, and the test expects its x between 2 and 2.5.
        GameObject blocker = taken[0];
        blocker.transform.position = new Vector3(-0.5f, 10);
        blocker.GetComponent<PolygonCollider2D>().size = new Vector2(4, 1);
        taken[5].GetComponent<MovingObstacle>().init(s.game.transform, 3f);
        Assert.False(blocker.GetComponent<PolygonCollider2D>().bounds.Intersects(taken[5].GetComponent<PolygonCollider2D>().bounds));
        Assert.InRange(taken[5].transform.position.x, 2f, 2.5f);
    }

    [Fact]
    public void SpriteTweensDriveTheSpriteFromItsCurrentValuesAndRefuseOtherTweensOrObjects()
    {
        Engine.Load();
        tk2dSprite sprite = s.flash.GetComponent<tk2dSprite>();
        sprite.color = new Color(1, 1, 1, 0.2f);
        sprite.scale = new Vector3(2, 2, 5);
        // Starting from alpha 0.2 and scale (2, 2, 5), after 30 frames alpha is 0.6, halfway to 1,
        // and scale is (3, 3, 5): only x and y follow the target (4, 4, 4). After 1.1 s both hold
        // their end values.
        LeanTweenExtension.setSprite(LeanTween.alpha(s.flash, 1f, 1f));
        LeanTweenExtension.setSprite(LeanTween.scale(s.flash, new Vector3(4, 4, 4), 1f));
        Frames(0.5f);
        Assert.Equal(0.6f, sprite.color.a, 2);
        Assert.Equal("(3.00, 3.00, 5.00)", sprite.scale.ToString());
        Frames(0.6f);
        Assert.Equal(1f, sprite.color.a, 3);
        Assert.Equal("(4.00, 4.00, 5.00)", sprite.scale.ToString());

        // setSprite throws UnityException for a moveX tween and for a tween on the camera object.
        Assert.Throws<UnityException>(() => LeanTweenExtension.setSprite(LeanTween.moveX(s.flash, 1f, 1f)));
        Assert.Throws<UnityException>(() => LeanTweenExtension.setSprite(LeanTween.alpha(s.camera, 1f, 1f)));
    }
}
