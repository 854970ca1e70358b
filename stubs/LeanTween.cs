// Stand-in for the LeanTween tweening plug-in, which can't be had here: the calls that src/ makes.
// Tweens advance with the engine's frames through an updater object made on first use; an alpha or
// scale tween has no renderer to act on here and only hands its value to its update callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum TweenAction { MOVE_X, MOVE_LOCAL_Y, MOVE_LOCAL, CANVAS_MOVE, ALPHA, SCALE, SCALE_X, SCALE_Y, SCALE_Z, CALLBACK, DELAYED_CALL }

public enum LeanTweenType { linear, easeOutQuad, easeOutElastic, easeOutBounce }

public class LTDescr
{
    public TweenAction type;
    public Transform trans;
    public Action<float> onUpdateFloat;
    internal Vector3 from, to;
    internal float time, passed;
    internal bool cancelled;
    bool hasFrom, started, backward;
    int legs = 1;
    LeanTweenType ease = LeanTweenType.linear;
    Action onComplete;
    Action<object> onCompleteObject;
    object onCompleteParam, onUpdateParam;
    Action<float, object> onUpdateFloatObject;

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnComplete(Action<object> onComplete) { onCompleteObject = onComplete; return this; }
    public LTDescr setOnCompleteParam(object param) { onCompleteParam = param; return this; }
    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
    public LTDescr setFrom(Vector3 from) { this.from = from; hasFrom = true; return this; }

    public LTDescr setOnUpdate(Action<float, object> onUpdate, object param)
    {
        onUpdateFloatObject = onUpdate;
        onUpdateParam = param;
        return this;
    }

    // Without a count the ping-pong goes on until cancelled.
    public LTDescr setLoopPingPong() { legs = -1; return this; }

    // Counts legs: with ping-pong, 2 is out and back.
    public LTDescr setLoopCount(int count) { legs = count; return this; }

    // Returns true when the tween is done.
    internal bool update(float deltaTime)
    {
        if (!started)
        {
            started = true;
            if (!hasFrom)
                from = current();
        }
        passed += deltaTime;
        float ratio = time > 0 ? Math.Min(passed / time, 1f) : 1f;
        apply(eased(backward ? 1 - ratio : ratio));
        if (passed < time)
            return false;
        if (legs < 0 || --legs > 0)
        {
            backward = !backward;
            passed -= time;
            return false;
        }
        return true;
    }

    internal void complete()
    {
        if (onComplete != null)
            onComplete();
        if (onCompleteObject != null)
            onCompleteObject(onCompleteParam);
    }

    Vector3 current()
    {
        switch (type)
        {
            case TweenAction.MOVE_X: return new Vector3(trans.position.x, 0);
            case TweenAction.MOVE_LOCAL_Y: return new Vector3(trans.localPosition.y, 0);
            case TweenAction.MOVE_LOCAL: return trans.localPosition;
            case TweenAction.CANVAS_MOVE: return ((RectTransform)trans).anchoredPosition;
            default: return from;
        }
    }

    void apply(float t)
    {
        Vector3 value = from + (to - from) * t;
        switch (type)
        {
            case TweenAction.MOVE_X:
                trans.position = new Vector3(value.x, trans.position.y, trans.position.z);
                break;
            case TweenAction.MOVE_LOCAL_Y:
                trans.localPosition = new Vector3(trans.localPosition.x, value.x, trans.localPosition.z);
                break;
            case TweenAction.MOVE_LOCAL:
                trans.localPosition = value;
                break;
            case TweenAction.CANVAS_MOVE:
                ((RectTransform)trans).anchoredPosition = value;
                break;
            case TweenAction.DELAYED_CALL:
                break;
            default:
                if (onUpdateFloat != null)
                    onUpdateFloat(value.x);
                if (onUpdateFloatObject != null)
                    onUpdateFloatObject(value.x, onUpdateParam);
                break;
        }
    }

    float eased(float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeOutQuad:
                return t * (2 - t);
            case LeanTweenType.easeOutElastic:
                return t <= 0 || t >= 1 ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
            case LeanTweenType.easeOutBounce:
                if (t < 1 / 2.75f) return 7.5625f * t * t;
                if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
                if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
                return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
            default:
                return t;
        }
    }
}

public class LeanTween
{
    static Updater updater;

    class Updater : MonoBehaviour
    {
        internal readonly List<LTDescr> tweens = new List<LTDescr>();

        // Callbacks may start or cancel tweens: the list is copied, and a cancelled tween is skipped.
        void Update()
        {
            foreach (LTDescr tween in tweens.ToArray())
                if (!tween.cancelled && tween.update(Time.deltaTime))
                {
                    tweens.Remove(tween);
                    tween.complete();
                }
        }
    }

    static LTDescr add(GameObject gameObject, TweenAction type, Vector3 to, float time)
    {
        if (!updater)
            updater = new GameObject("~LeanTween").AddComponent<Updater>();
        LTDescr tween = new LTDescr { trans = gameObject.transform, type = type, to = to, time = time };
        updater.tweens.Add(tween);
        return tween;
    }

    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
    {
        return add(gameObject, TweenAction.DELAYED_CALL, Vector3.zero, delayTime).setOnComplete(callback);
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        return add(gameObject, TweenAction.MOVE_X, new Vector3(to, 0), time);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return add(gameObject, TweenAction.MOVE_LOCAL_Y, new Vector3(to, 0), time);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return add(gameObject, TweenAction.MOVE_LOCAL, to, time);
    }

    // Moves a RectTransform's anchoredPosition.
    public static LTDescr move(RectTransform rect, Vector3 to, float time)
    {
        return add(rect.gameObject, TweenAction.CANVAS_MOVE, to, time);
    }

    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        return add(gameObject, TweenAction.ALPHA, new Vector3(to, 0), time);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return add(gameObject, TweenAction.SCALE, to, time);
    }

    public static LTDescr scaleX(GameObject gameObject, float to, float time)
    {
        return add(gameObject, TweenAction.SCALE_X, new Vector3(to, 0), time);
    }

    public static LTDescr scaleY(GameObject gameObject, float to, float time)
    {
        return add(gameObject, TweenAction.SCALE_Y, new Vector3(to, 0), time);
    }

    public static LTDescr value(GameObject gameObject, Action<float> callback, float from, float to, float time)
    {
        LTDescr tween = add(gameObject, TweenAction.CALLBACK, new Vector3(to, 0), time).setFrom(new Vector3(from, 0));
        tween.onUpdateFloat = callback;
        return tween;
    }

    // Drops every tween and delayed call of the object.
    public static void cancel(GameObject gameObject)
    {
        if (!updater)
            return;
        foreach (LTDescr tween in updater.tweens.FindAll(t => t.trans == gameObject.transform))
            tween.cancelled = true;
        updater.tweens.RemoveAll(t => t.cancelled);
    }
}
