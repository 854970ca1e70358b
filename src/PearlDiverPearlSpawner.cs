/*
 * Spawns pearls from their pools 0.1 seconds after go and then repeatedly, and each pearl falls at
 * the swimmer's speed.
 */
using UnityEngine;

public class PearlDiverPearlSpawner : MonoBehaviour 
{
    public GameObject krunchi;
    public GameObject[] pearls;
    float spawnTimer = 1.5f;

    void Start()
    {
        for (int i = 0; i< pearls.Length; i++)
        {
            ObjectPoolingManager.Instance.CreatePool(pearls[i], 6, 15);
        }
    }

    public void go()
    {
        LeanTween.delayedCall(gameObject, 0.1f, spawnPearl);
    }

    void stopAll()
    {
        spawnTimer = 3f;
    }

    void spawnPearl()
    {
        int rand = Random.Range(0, pearls.Length);
        GameObject pearl = ObjectPoolingManager.Instance.GetObject(pearls[rand].name);
        // The interval drops by 0.025 per spawn to about 0.75, for example from 1.5 to 0.75 over
        // 30 spawns, with 0.25 of jitter. stopAll sets it to 3.
        if (spawnTimer > 0.75f)
        {
            spawnTimer -= 0.025f;
        }
        pearl.GetComponent<MovingObstacle>().init(transform, krunchi.GetComponent<Swimmer>().getSpeed());

        LeanTween.delayedCall(gameObject, Random.Range(spawnTimer - 0.25f, spawnTimer + 0.25f), spawnPearl);
    }
}
