/*
 * Schedules obstacle spawns on the shared game object and ends a round when stopAll arrives.
 * Swimmer finds all three spawners on this same object, so cancelling tweens on gameObject here
 * also stops the fish and pearl spawn loops.
 */
using UnityEngine;

public class PearlDiverObstacleSpawner : MonoBehaviour
{
    public GameObject gameover;
    public GameObject krunchi;
    public GameObject[] obstacles;
    float spawnTimer = 2.5f;

    void Start()
    {
        krunchi.GetComponent<Swimmer>().show(false);

       for (int i = 0; i < obstacles.Length; i++)
       {
                ObjectPoolingManager.Instance.CreatePool(obstacles[i], 3, 15);
       }
    }

    void onDisable()
    {
        LeanTween.cancel(gameObject);
        for (int i = 0; i < transform.childCount; i++)
        {
            LeanTween.cancel(transform.GetChild(i).gameObject);
        }
    }

    public void go()
    {
        LeanTween.delayedCall(gameObject, spawnTimer, spawnObstacle);
    }

    void stopAll()
    {
        // The next round waits 5 seconds before its first obstacle. The game-over call is
        // scheduled after the cancel so that it is not cancelled too.
        spawnTimer = 5f;
        LeanTween.cancel(gameObject);
        LeanTween.delayedCall(gameObject, 0.5f, showGameOver);
    }

    void showGameOver()
    {
        gameover.SetActive(true);
    }

    void resetAll()
    {
        LeanTween.cancel(gameObject);
        // init parents spawned obstacles under this transform, so this broadcast reaches their
        // reset and deactivates them.
        BroadcastMessage("reset", SendMessageOptions.DontRequireReceiver);
        krunchi.SendMessage("reset");
    }

    void spawnObstacle()
    {
        int rand = Random.Range(0, obstacles.Length);
        GameObject obstacle = ObjectPoolingManager.Instance.GetObject(obstacles[rand].name);
        // Starting from 2.5, the interval falls by 0.01 per spawn and reaches about 0.1 after
        // roughly 240 spawns.
        if (spawnTimer > 0.1f)
        {
            spawnTimer -= 0.01f;
        }
        // Obstacles fall at the swimmer's current speed, so difficulty rises with it; a full pool
        // returns null and skips this spawn.
        if (obstacle != null)
            obstacle.GetComponent<MovingObstacle>().init(transform, krunchi.GetComponent<Swimmer>().getSpeed());

        LeanTween.delayedCall(gameObject, Random.Range(spawnTimer - 0.5f, spawnTimer + 0.5f), spawnObstacle);
    }
}
