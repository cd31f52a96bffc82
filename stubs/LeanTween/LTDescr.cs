// Stand-in for LeanTween's LTDescr: one running tween (see LeanTween.cs), with its ease and onComplete.
using System;
using UnityEngine;

public class LTDescr
{
    internal readonly GameObject target;
    internal Action onComplete;
    private readonly float time;
    private readonly Vector3 from;
    private readonly Vector3 to;
    private readonly Action<Vector3> apply;
    private LeanTweenType ease = LeanTweenType.linear;
    private float passed;

    internal LTDescr(GameObject target, float time, Vector3 from, Vector3 to, Action<Vector3> apply)
    {
        this.target = target;
        this.time = time;
        this.from = from;
        this.to = to;
        this.apply = apply;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    /// <summary>Moves the tween on by dt seconds; true when it has reached its target.</summary>
    internal bool Advance(float dt)
    {
        passed += dt;
        float t = time <= 0f ? 1f : Math.Min(1f, passed / time);
        float k = t >= 1f ? 1f : Eased(t);
        apply(new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k));
        return t >= 1f;
    }

    private float Eased(float t)
    {
        if (ease != LeanTweenType.easeInOutBack) return t;
        const float s = 1.70158f * 1.525f;
        t *= 2f;
        if (t < 1f) return 0.5f * (t * t * ((s + 1f) * t - s));
        t -= 2f;
        return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
    }
}
