/*
 * Spawns a random fish from its pools after a short start delay and then at shrinking intervals,
 * passing each fish the swimmer's speed.
 */
using UnityEngine;

public class PearlDiverFishSpawner : MonoBehaviour
{
    public GameObject krunchi;
    public GameObject[] fishs;
    float spawnTimer = 5f;

    void Start()
    {
        for (int i = 0; i < fishs.Length; i++)
        {   
                ObjectPoolingManager.Instance.CreatePool(fishs[i], 3, 15);
        }
    }

    public void go()
    {
        LeanTween.delayedCall(gameObject, Random.Range(0.5f, 1f), spawnFish);
    }

    void stopAll()
    {
        spawnTimer = 5f;
    }

    void spawnFish()
    {
        int rand = Random.Range(0, fishs.Length);
        GameObject fish = ObjectPoolingManager.Instance.GetObject(fishs[rand].name);
        // The base interval drops by 0.02 per spawn until it reaches about 1 second, for example
        // from 5 to 1 over roughly 200 spawns. The next wait is that value plus or minus 0.5.
        if (spawnTimer > 1f)
        {
            spawnTimer -= 0.02f;
        }
        // Fish fall from the spawner at the swimmer's current speed; a full pool returns null here.
        fish.GetComponent<MovingObstacle>().init(transform, krunchi.GetComponent<Swimmer>().getSpeed());

        LeanTween.delayedCall(gameObject, Random.Range(spawnTimer - 0.5f, spawnTimer + 0.5f), spawnFish);
    }
}
