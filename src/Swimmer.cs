/*
 * Controls the player's swimmer. The first press starts a round, dragging moves the swimmer within
 * a screen band, and holding input slowly raises its speed, which the spawners pass to each new
 * falling object. Touching an obstacle stops input, sinks the swimmer and sends stopAll to the
 * game object. Touching a shell adds a point and animates the shell to the score before it goes
 * back to its pool. reset prepares the next round.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Swimmer : MonoBehaviour
{
    public GameObject tap;
    public GameObject score;
    public GameObject game;
    public GameObject flash;
    public GameObject bubbles;
    public GameObject middle;

    bool isDraggable;
    bool canMove = true;
    bool firstClick = true;
    /// <summary>
    /// The falling speed handed to spawned objects, which starts at 3 and is capped near 15 in
    /// Update.
    /// </summary>
    float speed = 3f;
    private Vector2 _lastWorldPos = Vector2.zero;
    Color baseColor = new Color32(206, 127, 9, 255);

    void Awake()
    {
        // Dropping the pooling singleton here clears pools and tracked objects from an earlier
        // load before the spawners' Start calls create them again.
        ObjectPoolingManager.Instance.destroy();
        ObscuredPrefs.SetInt("PearlDiverCurrentScore", 0);
        middle.GetComponent<tk2dSprite>().color = baseColor;
    }

    void OnTriggerEnter2D (Collider2D col)
    {
        if (col.tag == "Obstacle")
        {
            speed = 3f;
            DarkTonic.MasterAudio.MasterAudio.PlaySound("hit");
            LeanTweenExtension.setSprite(LeanTween.alpha(flash, 1f, 0.1f).setLoopPingPong().setLoopCount(2));
            setMove(false);
            // Disabling the collider stops repeat hits while the swimmer sinks, and doFirstClick
            // enables it again.
            GetComponent<CircleCollider2D>().enabled = false;
            game.SendMessage("stopAll");
        }
        else if (col.tag == "MG2Shell")
        {            
            col.SendMessage("stop");
        
            DarkTonic.MasterAudio.MasterAudio.PlaySound("collect");
            ObscuredPrefs.SetInt("PearlDiverCurrentScore", ObscuredPrefs.GetInt("PearlDiverCurrentScore") + 1);
            // The shell's name carries the new score so that onShellReachedGoal can display it
            // when the shell arrives.
            col.name = ObscuredPrefs.GetInt("PearlDiverCurrentScore").ToString();
            LeanTween.moveLocal(col.gameObject, new Vector3(0,4.5f,0), 0.4f).setOnComplete(onShellReachedGoal).setOnCompleteParam(col.gameObject);
        }
    }

    void onShellReachedGoal(object obj)
    {
        // Uses the first TextMeshPro found under the game object as the score display.
        game.GetComponentInChildren<TMPro.TextMeshPro>().text = (obj as GameObject).name;
        LeanTweenExtension.setSprite(LeanTween.scale(obj as GameObject, new Vector2(1.5f, 1.5f), 0.5f)).setOnComplete(onShellDestroy).setOnCompleteParam(obj);
        LeanTweenExtension.setSprite(LeanTween.alpha(obj as GameObject, 0f, 0.45f));
    }

    /// <summary>
    /// Restores full colour and scale before deactivating, because the pool hands inactive objects
    /// back out as they are.
    /// </summary>
    void onShellDestroy(object obj)
    {
        (obj as GameObject).GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
        (obj as GameObject).GetComponent<tk2dSprite>().scale = new Vector3(1f, 1f, 1f);
        (obj as GameObject).SetActive(false);
    }

    void onDown()
    {
        if (game.activeSelf)
        {
            isDraggable = true;
        }
    }

    void onUp()
    {
        isDraggable = false;
    }

    public void setMove(bool move)
    {
        canMove = move;
    }

    public void show(bool vis)
    {
        if (vis == false)
        {
            foreach (tk2dSprite sprite in GetComponentsInChildren<tk2dSprite>())
            {
                sprite.color = new Color(1, 1, 1, 0);
            }
            bubbles.SetActive(false);
        }
        else
        {
            foreach (tk2dSprite sprite in GetComponentsInChildren<tk2dSprite>())
            {
                sprite.color = new Color(1, 1, 1, 1);
            }
            // The loop above turned the middle sprite white, so its tint is put back here.
            middle.GetComponent<tk2dSprite>().color = baseColor;
            bubbles.SetActive(true);
        }
    }

    /// <summary>
    /// Starts a round on the first press: all three spawners begin, and the collider, which has
    /// been off since the last hit, is enabled again.
    /// </summary>
    void doFirstClick()
    {
        firstClick = false;
        tap.SetActive(false);
        score.SetActive(true);
        score.GetComponent<TMPro.TextMeshPro>().text = "0";
        show(true);
        game.GetComponent<PearlDiverObstacleSpawner>().go();
        game.GetComponent<PearlDiverPearlSpawner>().go();
        game.GetComponent<PearlDiverFishSpawner>().go();
        GetComponent<CircleCollider2D>().enabled = true;
    }

    public float getSpeed()
    {
        return speed;
    }

    void Update()
    {
        if (game.activeSelf && canMove)
        {
            if (Input.touchCount > 0 || Input.GetMouseButton(0))
            {
                if (!firstClick && speed < 15f)
                {
                    // Speed grows only while input is held, so going from 3 to the cap of 15 takes
                    // 480 seconds of holding.
                    speed += Time.deltaTime / 40f;
                }
                if (firstClick && game.activeSelf)
                {
                    doFirstClick();

                }
                // && binds before ||, so this condition means a moved touch or a held mouse
                // button.
                if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetMouseButton(0))
                {
                    if (isDraggable)
                    {
                        Vector3 screenPoint;
                        if (Input.touchCount > 0)
                        {
                            screenPoint = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
                        }
                        else {
                            screenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
                        }
                        _lastWorldPos = tk2dCamera.Instance.ScreenCamera.ScreenToWorldPoint(screenPoint);
                        setPosition();
                    }
                }
            }
        }
        else if (!canMove)
        {
            // After a hit, the swimmer sinks at 3 units per second until reset.
            transform.Translate(Vector3.down * Time.deltaTime * 3);
        }
    }
    

    void setPosition()
    {
        Vector2 pos = _lastWorldPos;
        pos.y = transform.position.y;

        float distance = (transform.position - tk2dCamera.Instance.ScreenCamera.transform.position).z; //We will find the distance from the camera to the game object by subtracting the game objects z position from the camera
        float bottom = tk2dCamera.Instance.ScreenCamera.ViewportToWorldPoint(new Vector3(0, 0, distance)).y; //We will use this distance to find the top and bottom border
        float top = tk2dCamera.Instance.ScreenCamera.ViewportToWorldPoint(new Vector3(0, 0.85f, distance)).y;

        pos.x = Mathf.Clamp(_lastWorldPos.x, -2.3f, 2.3f); //Here we clamp the X and Y position to make sure the game object can not go outside the screen.
        // The band tops out at 85% of the viewport height, and the +2 keeps the swimmer above the
        // finger. For example, bottom -5 and top 3.5 give y from -2 to 4.5.
        pos.y = Mathf.Clamp(_lastWorldPos.y, bottom + 1, top - 1) + 2;

        transform.position = pos;  //After we clamp the position we tell the game object to move to that position.
    }

    void reset()
    {
        tap.SetActive(true);
        score.SetActive(false);
        firstClick = true;
        canMove = true;
        ObscuredPrefs.SetInt("PearlDiverCurrentScore", 0);
        // speed is not reset here because the hit that ends a round already set it back to 3.
        transform.position = new Vector3(0, -3.89f, 0);
        show(false);
    }
}
