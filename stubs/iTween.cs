// Replacement for the iTween tweening library: only the calls the game makes. A tween is a
// component on its object that moves, turns or scales it frame by frame, linearly, over the time
// given (one second where none is), after an optional delay, once or back and forth for ever.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInOutCirc }

    enum Kind { Move, Rotate, Scale }

    Kind kind;
    Vector3 value, from, to;
    bool relative, pingPong, begun;
    float time, delay, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) => Launch(target, Kind.Move, position, false, time, 0, false);

    public static void ScaleTo(GameObject target, Vector3 scale, float time) => Launch(target, Kind.Scale, scale, false, time, 0, false);

    public static void MoveBy(GameObject target, Hashtable args) => Launch(target, Kind.Move, Amount(args), args);

    // RotateBy's amounts are whole turns.
    public static void RotateBy(GameObject target, Hashtable args) => Launch(target, Kind.Rotate, Amount(args) * 360, args);

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>()) Destroy(tween);
    }

    static Vector3 Amount(Hashtable args) => new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0));

    static float Get(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

    static void Launch(GameObject target, Kind kind, Vector3 amount, Hashtable args) =>
        Launch(target, kind, amount, true, Get(args, "time", 1), Get(args, "delay", 0), "pingPong".Equals(args["loopType"]));

    // A new tween of one kind takes the place of the object's running one of that kind, unless it
    // asks for just the same, when the running one goes on.
    static void Launch(GameObject target, Kind kind, Vector3 value, bool relative, float time, float delay, bool pingPong)
    {
        var tween = target.GetComponents<iTween>().FirstOrDefault(t => t.kind == kind);
        if (tween != null && tween.value == value && tween.relative == relative && tween.time == time && tween.delay == delay && tween.pingPong == pingPong) return;
        tween = tween ?? target.AddComponent<iTween>();
        tween.kind = kind;
        tween.value = value;
        tween.relative = relative;
        tween.time = time;
        tween.delay = delay;
        tween.pingPong = pingPong;
        tween.elapsed = 0;
        tween.begun = false;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!begun)
        {
            begun = true;
            from = Value;
            to = relative ? from + value : value;
        }
        float t = (elapsed - delay) / time;
        if (pingPong)
        {
            t %= 2;
            if (t > 1) t = 2 - t;
        }
        else if (t >= 1)
        {
            Value = to;
            Destroy(this);
            return;
        }
        Value = from + (to - from) * t;
    }

    Vector3 Value
    {
        get => kind == Kind.Move ? transform.position : kind == Kind.Rotate ? transform.localEulerAngles : transform.localScale;
        set
        {
            if (kind == Kind.Move) transform.position = value;
            else if (kind == Kind.Rotate) transform.localEulerAngles = value;
            else transform.localScale = value;
        }
    }
}
