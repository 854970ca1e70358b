/*
 * Drives one pooled falling object. init parents it, places it at local y 10 and moves it away
 * from tracked objects. Update then moves it down each frame until it passes world y -10 and
 * deactivates, which makes it available to its pool again.
 */
using UnityEngine;

public class MovingObstacle : MonoBehaviour
{
    public int startX;
    float speed;
    float leftBorder;
    float rightBorder;
    public float speedMultiplier = 1f;

    public void init(Transform trans, float vel)
    {
        leftBorder = tk2dCamera.Instance.ScreenCamera.ViewportToWorldPoint(new Vector3(0, 0, 0)).x;
        rightBorder = tk2dCamera.Instance.ScreenCamera.ViewportToWorldPoint(new Vector3(1, 0, 0)).x;

        transform.parent = trans;
        speed = vel;
        setPosition();

        // Picks a new spot while the object overlaps another. After 51 re-rolls it keeps the last
        // spot without checking it. Only startX 0 gives a different position on each try.
        int count = 0;
        while (ObjectPoolingManager.Instance.overlapsAnyObject(gameObject))
        {
            count++;
            setPosition();
            if (count > 50) break;
        }
    }

    void setPosition()
    {
        if (startX == 0)
        {
            transform.localPosition = new Vector3(Random.Range(-2.5f, 2.5f), 10f);
        }
        else if (startX == -1)
        {
            transform.localPosition = new Vector3(leftBorder, 10f);
        }
        else
        {
            transform.localPosition = new Vector3(rightBorder, 10f);
        }
    }

    void Update()
    {
        transform.Translate(Vector3.down * speed * speedMultiplier * Time.deltaTime);

        if (transform.position.y < -10f)
        {
            gameObject.SetActive(false);
        }
    }

    void stop()
    {
        speed = 0f;
    }

    void reset()
    {
        gameObject.SetActive(false);
    }
}
