/*
 * Handles the start and game-over buttons: starting activates the game, and restarting hides the
 * panel and resets the game.
 */
using UnityEngine;

public class Play : MonoBehaviour 
{
    public GameObject game;
    public GameObject gameOver;
    public GameObject start;

    void onClickStart()
    {
        game.SetActive(true);
        start.SetActive(false);
    }

    void onClickGameOver()
    {
        gameOver.SetActive(false);
        game.SendMessage("resetAll");
    }
}
