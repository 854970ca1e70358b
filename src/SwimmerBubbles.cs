/*
 * Emits a pooled bubble every 0.05 to 0.1 seconds near this object. Each bubble is placed half a
 * unit above this object and moved toward local y one unit below this object's height. It fades
 * over 0.5 seconds and is then deactivated so the pool can reuse it.
 */
using UnityEngine;

public class SwimmerBubbles : MonoBehaviour 
{
    public GameObject bubble;
    float lastX;

    void Start()
    {
        // This caller checks for null, since 25 bubbles can all be in flight.
        ObjectPoolingManager.Instance.CreatePool(bubble, 15, 25);
        LeanTween.delayedCall(gameObject, 0.5f, spawnBubble);
    }

    void spawnBubble()
    {
        GameObject newBubble = ObjectPoolingManager.Instance.GetObject(bubble.name);
        if (newBubble)
        {
            float x = findNextRandomPos();
            newBubble.transform.position = new Vector3(transform.position.x + x, transform.position.y + 0.5f, 0f);
            newBubble.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
            LeanTween.moveLocalY(newBubble, transform.position.y - 1, 0.5f);
            LeanTweenExtension.setSprite(LeanTween.alpha(newBubble, 0f, 0.5f)).setOnComplete(onDone).setOnCompleteParam(newBubble);
        }
        LeanTween.delayedCall(gameObject, Random.Range(0.05f, 0.1f), spawnBubble);
    }

    void onDone(object obj)
    {
        LeanTween.cancel(obj as GameObject);
        (obj as GameObject).SetActive(false);
    }

    float findNextRandomPos()
    {
        float i = Random.Range(-0.3f, 0.3f);
        // Re-rolls until the offset is at least 0.15 away from the last one. For example, after
        // 0.1 any value in (-0.05, 0.25) is rejected.
        while (Mathf.Abs(lastX - i) < 0.15f)
        {
            i = Random.Range(-0.3f, 0.3f);
        }
        lastX = i;
        return i;
    }

    void Update()
    {
    }
}
