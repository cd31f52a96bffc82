// Stand-in for iTween as the game uses it: MoveTo along a path ("path" points, after "delay", over "time"
// seconds; linear, in scaled time on the engine's frames) and Pause. The rotation keys ("orienttopath", "axis",
// "looktime") turn nothing: the stand-in's objects keep their rotation.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        linear
    }

    private class Move
    {
        public GameObject target;
        public Vector3[] path;
        public float time;
        public float delay;
        public float passed;
    }

    private static readonly List<Move> running = new List<Move>();

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Starts moving the object along the path, in place of a move it was making.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        running.RemoveAll(m => m.target == target);
        Vector3[] path = args["path"] as Vector3[];
        if (path == null || path.Length == 0) return;
        running.Add(new Move
        {
            target = target,
            path = path,
            time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f,
            delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f
        });
        Engine.Updating -= Step;
        Engine.Updating += Step;
    }

    private static void Step()
    {
        foreach (Move move in running.ToArray())
        {
            if (move.target == null)
            {
                running.Remove(move);
                continue;
            }
            move.passed += Time.deltaTime;
            if (move.passed < move.delay) continue;
            float t = move.time <= 0f ? 1f : Math.Min(1f, (move.passed - move.delay) / move.time);
            move.target.transform.position = PointAt(move.path, t);
            if (t >= 1f) running.Remove(move);
        }
    }

    /// <summary>The point a share t of the way along the path, each leg taking an equal share.</summary>
    private static Vector3 PointAt(Vector3[] path, float t)
    {
        if (path.Length == 1) return path[0];
        float legs = t * (path.Length - 1);
        int leg = Math.Min((int)legs, path.Length - 2);
        return path[leg] + (path[leg + 1] - path[leg]) * (legs - leg);
    }

    /// <summary>Stops the object's moves where it is (nothing resumes them, so they end).</summary>
    public static void Pause(GameObject target)
    {
        running.RemoveAll(m => m.target == target);
    }
}
