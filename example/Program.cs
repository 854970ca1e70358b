// The start: builds the game's scene, loads it and plays one round with a simulated finger, doing
// the engine's part and no more.
using System;
using TMPro;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Runs round(seconds × 60) steps of 1/60 s, so 1 s is 60 frames and 2 s is 120.
    /// </summary>
    static void Frames(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
            Engine.Step(1 / 60f);
    }

    public static int Main()
    {
        Scene scene = Scene.Build();
        Engine.Load();
        Console.WriteLine("Game: scene loaded, best score so far " + PlayerPrefs.GetInt("PearlDiverBestScore"));
        Frames(1f);
        Console.WriteLine("Game: Play clicked");
        scene.playButton.GetComponent<tk2dUIItem>().SimulateClick();
        Console.WriteLine("Game: finger down on the diver, sweeping across the screen");
        scene.diver.SendMessage("onDown");
        Input.mouseHeld = true;
        TextMeshPro label = scene.scoreLabel.GetComponent<TextMeshPro>();
        string shown = null;
        // Ends at the game-over popup or after 3 × 60 × 60 = 10800 frames, three minutes at 60
        // fps.
        for (int frame = 0; frame < 3 * 60 * 60 && !scene.gameOver.activeSelf; frame++)
        {
            // Sweeps the finger from 40 to 680 px across the 720 px wide screen, one full swing
            // about every 9 s.
            Input.mousePosition = new Vector3(360 + 320 * (float)Math.Sin(Time.time * 0.7f), 400, 0);
            Engine.Step(1 / 60f);
            // Prints only when the label changes, and leaves out a blank label.
            if (label.text != shown && label.text != string.Empty)
                Console.WriteLine("Game: score label reads " + (shown = label.text) + ", diver at " + scene.diver.transform.position);
        }
        Input.mouseHeld = false;
        Console.WriteLine("Game: " + (scene.gameOver.activeSelf ? "hit, game-over popup up" : "no hit in 3 minutes") + " at " + Time.time.ToString("0.0") + " s");
        Frames(2f);
        Console.WriteLine("Game: popup score " + scene.score.GetComponent<TextMeshPro>().text + ", best " + scene.best.GetComponent<TextMeshPro>().text + ", new-best badge " + (scene.newBest.activeSelf ? "shown" : "hidden"));
        Console.WriteLine("Game: menu taps: music off and on, leaderboard, rate");
        Menu menu = scene.menu.GetComponent<Menu>();
        // Two toggles leave the music setting where it started.
        menu.toggleMusic();
        menu.toggleMusic();
        menu.showLeaderboards();
        menu.rateApp();
        scene.replay.GetComponent<tk2dUIItem>().SimulateClick();
        Console.WriteLine("Game: replay clicked, tap hint " + (scene.tap.activeSelf ? "back" : "missing"));
        return 0;
    }
}
