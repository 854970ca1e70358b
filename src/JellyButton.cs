/*
 * Makes a button wobble every few seconds. Three seconds after it is enabled or released, it
 * squashes through three shrinking ping-pong stages, Jelly, Jelly2 and Jelly3, and then waits
 * again. Only the X tween carries the callback, and both axes use the same duration so they stay
 * in step.
 */
using UnityEngine;

public class JellyButton : MonoBehaviour 
{
    void OnEnable()
    {
        startBouncing();
    }

    void OnDisable()
    {
        LeanTween.cancel(gameObject);
    }

    /// <summary>
    /// Pressing cancels the pending delay or wobble on this object, and onRelease starts a fresh
    /// three-second wait.
    /// </summary>
    void onDown()
    {
        LeanTween.cancel(gameObject);
    }

    void onRelease()
    {
        startBouncing();
    }

    void startBouncing()
    {
        LeanTween.delayedCall(gameObject, 3f, Jelly);
    }

    void Jelly()
    {
        // Ping-pong with a loop count of 2 plays out and back once, so each stage ends at its
        // starting scale.
        LeanTweenExtension.setSprite(LeanTween.scaleX(gameObject, 1.1f, 0.15f)).setLoopPingPong().setLoopCount(2).setEase(LeanTweenType.easeOutQuad).setOnComplete(Jelly2);
        LeanTweenExtension.setSprite(LeanTween.scaleY(gameObject, 0.9f, 0.15f)).setLoopPingPong().setLoopCount(2).setEase(LeanTweenType.easeOutQuad);
    }

    void Jelly2()
    {
        LeanTweenExtension.setSprite(LeanTween.scaleX(gameObject, 1.07f, 0.1f)).setLoopPingPong().setLoopCount(2).setEase(LeanTweenType.easeOutQuad).setOnComplete(Jelly3);
        LeanTweenExtension.setSprite(LeanTween.scaleY(gameObject, 0.93f, 0.1f)).setLoopPingPong().setLoopCount(2).setEase(LeanTweenType.easeOutQuad);
    }

    void Jelly3()
    {
        LeanTweenExtension.setSprite(LeanTween.scaleX(gameObject, 1.03f, 0.05f)).setLoopPingPong().setLoopCount(2).setEase(LeanTweenType.easeOutQuad).setOnComplete(startBouncing);
        LeanTweenExtension.setSprite(LeanTween.scaleY(gameObject, 0.97f, 0.05f)).setLoopPingPong().setLoopCount(2).setEase(LeanTweenType.easeOutQuad);
    }
}
