/*
 * Runs the end-of-round panel: each enable after the first updates the stored best score, shows
 * the menu, then slides the popup in and counts the score up. Control passes through tween
 * callbacks: showPopup, then showButtons, then a short delayed setScore, whose count from 0 to the
 * current score ends in onCompleteScore. Scores are read from ObscuredPrefs under gameName plus
 * "CurrentScore" or "BestScore". Swimmer writes "PearlDiverCurrentScore", so the keys match only
 * when gameName is "PearlDiver".
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameOver : MonoBehaviour 
{
    public GameObject popup;
    public GameObject play;
    public GameObject score;
    public GameObject best;
    public GameObject newBest;
    public GameObject menu;

    /// <summary>
    /// Set when this round beat the stored best, and read once the count finishes so the badge
    /// appears after the number.
    /// </summary>
    bool showNew = false;
    public string gameName = string.Empty;
    bool firstShow = true;

    void OnEnable()
    {
        // The first enable hides the panel and returns, so the panel stays hidden until it is
        // activated again.
        if (firstShow)
        {
            gameObject.SetActive(false);
            firstShow = false;
            return;
        }
        score.GetComponent<TMPro.TextMeshPro>().text = "0";
        newBest.SetActive(false);
        showNew = false;
        // This shows the old best, which is refreshed in onCompleteScore. For example, with best 7
        // and current 10 the panel shows 7 until the count reaches 10.
        best.GetComponent<TMPro.TextMeshPro>().text = ObscuredPrefs.GetInt(gameName + "BestScore").ToString();
        if (ObscuredPrefs.GetInt(gameName + "BestScore") < ObscuredPrefs.GetInt(gameName + "CurrentScore"))
        {
            showNew = true;
            ObscuredPrefs.SetInt(gameName + "BestScore", ObscuredPrefs.GetInt(gameName + "CurrentScore"));
            GameObject.FindWithTag("MainCamera").GetComponent<LeaderBoards>().submitScore(gameName + "BestScore");
        }
        popup.transform.localPosition = new Vector3(0, -10, 0);
        play.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
        play.SetActive(false);
        menu.SetActive(true);
        menu.GetComponent<Menu>().show();
        if (GameObject.FindWithTag("SCORE") != null)
        {
            GameObject.FindWithTag("SCORE").GetComponent<TMPro.TextMeshPro>().text = string.Empty;
        }
        showPopup();
    }

    public void openKrunchi()
    {
        AndroidNative.OpenAppInStore("com.Priterio.Krunchi");
    }

    void showTitle()
    {
    }
    void showPopup()
    {
        LeanTween.moveLocalY(popup, 1.5f, 1).setEase(LeanTweenType.easeOutElastic).setOnComplete(showButtons);
    }

    void showButtons()
    {
        showScores();
        play.SetActive(true);
        LeanTweenExtension.setSprite(LeanTween.alpha(play, 1, 0.5f));
    }

    void showScores()
    {
        LeanTween.delayedCall(gameObject, 0.025f, setScore);
    }

    void OnDisable()
    {
        menu.GetComponent<Menu>().hide();
        // Cancels tweens registered on this object, such as the delayed score count.
        LeanTween.cancel(gameObject);
    }

    void setScore()
    {
        LeanTween.value(gameObject, onSetScore, 0, ObscuredPrefs.GetInt(gameName + "CurrentScore"), 0.5f).setOnComplete(onCompleteScore);
    }

    void onSetScore(float val)
    {
        score.GetComponent<TMPro.TextMeshPro>().text = Mathf.RoundToInt(val).ToString();
    }

    void onCompleteScore()
    {
        if (showNew)
        {
            newBest.SetActive(true);
        }
        showNew = false;
        best.GetComponent<TMPro.TextMeshPro>().text = ObscuredPrefs.GetInt(gameName + "BestScore").ToString();
    }
}
