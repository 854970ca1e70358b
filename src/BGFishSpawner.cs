/*
 * Spawns schools of background fish from an object pool at random intervals and slides them across
 * the screen. Start builds the pool and schedules the first spawn. Each spawn schedules the next
 * one, so the delayed-call chain keeps running on this GameObject.
 */
using UnityEngine;

public class BGFishSpawner : MonoBehaviour {

	public GameObject fish;

	void Start () {
		ObjectPoolingManager.Instance.CreatePool(fish, 30, 50);
		prepareSpawnFish ();
	}
	
	private void prepareSpawnFish(){
		// The delay is drawn fresh each time, between 3 and 15 seconds.
		LeanTween.delayedCall (gameObject, Random.Range (3f, 15f), spawnFish);
	}

	private void spawnFish(){
		// Integer Random.Range excludes its maximum, so val is 0 or 1 and each direction is
		// equally likely.
		int val = Random.Range (0, 2);
		switch(val){
			case 0:
				fillFish(true);
				break;
			case 1:
				fillFish(false);
				break;
		}
		prepareSpawnFish ();
	}

	private void fillFish(bool flip){
		// The whole school shares one vertical band in [-5, 5], and each fish jitters up to 1 unit
		// around it; a band of 2 puts fish between y 1 and y 3.
		float yExtend = Random.Range (-5f, 5f);
		for(int i = 0; i < 10; i++){
			float xExtend = Random.Range (-1.5f, 1.5f);
			float yOffset = Random.Range (-1f, 1f);
			int val = Random.Range (0, 2);
			GameObject fish = ObjectPoolingManager.Instance.GetObject (this.fish.name);
            // An empty pool ends this school early, and fish already launched keep swimming.
            if (fish == null)
                return;
            if (val == 0)
                fish.GetComponent<tk2dSprite> ().SetSprite("background-fish_big");
            else
                fish.GetComponent<tk2dSprite>().SetSprite("background-fish_small");
			fish.GetComponent<tk2dSprite> ().FlipX = flip;
			// Flipped fish start near x -6 and swim right to 6, and unflipped ones mirror this.
			// Each trip takes 8 to 9 seconds, then disableFish deactivates the fish passed as the
			// completion parameter.
			if(flip){
				fish.transform.position = new Vector3 (-6f+xExtend, yExtend+yOffset, 0f);
				LeanTween.moveX (fish, 6f, Random.Range (8f, 9f)).setOnComplete(disableFish).setOnCompleteParam(fish);
			}else{
				fish.transform.position = new Vector3 (6f+xExtend, yExtend+yOffset, 0f);
				LeanTween.moveX (fish, -6f, Random.Range (8f, 9f)).setOnComplete(disableFish).setOnCompleteParam(fish);
			}
		}
	}

	private void disableFish(object obj){
		(obj as GameObject).SetActive (false);
	}
}
