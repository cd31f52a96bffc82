// Stand-in for LeanTween: tweens of a GameObject's scale or position, run on the engine's frames
// (Engine.Updating) in scaled time. Each goes from the value at its start to its target over its time,
// then sets the target and calls its onComplete; a tween whose object is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
    private static readonly List<LTDescr> running = new List<LTDescr>();

    /// <summary>Sizes LeanTween's tween pool; the stand-in has no pool to size.</summary>
    public static void init()
    {
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Start(new LTDescr(gameObject, time, t.localScale, to, v => t.localScale = v));
    }

    public static LTDescr scaleY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Start(new LTDescr(gameObject, time, t.localScale, new Vector3(t.localScale.x, to, t.localScale.z), v => t.localScale = v));
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Start(new LTDescr(gameObject, time, t.position, to, v => t.position = v));
    }

    public static bool isTweening(GameObject gameObject)
    {
        return running.Exists(d => d.target == gameObject);
    }

    private static LTDescr Start(LTDescr tween)
    {
        running.Add(tween);
        Engine.Updating -= Step;
        Engine.Updating += Step;
        return tween;
    }

    private static void Step()
    {
        foreach (LTDescr tween in running.ToArray())
        {
            if (tween.target == null)
            {
                running.Remove(tween);
                continue;
            }
            if (!tween.Advance(Time.deltaTime)) continue;
            running.Remove(tween);
            try
            {
                if (tween.onComplete != null) tween.onComplete();
            }
            catch (Exception e)
            {
                Engine.LogException(e);
            }
        }
    }
}
