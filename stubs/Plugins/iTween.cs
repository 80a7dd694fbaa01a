// Stand-in for the iTween plug-in: MoveTo/ScaleTo run as a component on the target object on the engine
// clock (Time.deltaTime), ease, reach their end values and then send `oncomplete` by method name (with
// `oncompleteparams`) to `oncompletetarget`, or to the target object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInQuad, easeOutExpo }

    string kind;
    Vector3 from, to;
    float time = 1f, delay, elapsed;
    EaseType ease = EaseType.easeOutExpo;
    string onComplete;
    object onCompleteParams;
    GameObject onCompleteTarget;
    bool running, done;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    // Moves the object to "position" (world space).
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args, (Vector3)args["position"]); }

    // Scales the object to "scale" (local scale).
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args, (Vector3)args["scale"]); }

    static void Launch(GameObject target, string kind, Hashtable args, Vector3 to)
    {
        // A new tween of a kind replaces one of the same kind still running on the object.
        foreach (var old in target.GetComponents<iTween>())
            if (old.kind == kind && !old.done) { old.done = true; Destroy(old); }
        var tw = target.AddComponent<iTween>();
        tw.kind = kind;
        tw.to = to;
        if (args.ContainsKey("time")) tw.time = Convert.ToSingle(args["time"]);
        if (args.ContainsKey("delay")) tw.delay = Convert.ToSingle(args["delay"]);
        if (args.ContainsKey("easetype"))
            tw.ease = (EaseType)args["easetype"];
        tw.onComplete = args["oncomplete"] as string;
        tw.onCompleteParams = args["oncompleteparams"];
        tw.onCompleteTarget = args["oncompletetarget"] as GameObject;
    }

    Vector3 Value
    {
        get { return kind == "move" ? transform.position : transform.localScale; }
        set { if (kind == "move") transform.position = value; else transform.localScale = value; }
    }

    void Update()
    {
        if (done) return;
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!running) { running = true; from = Value; }
        float t = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
        float k = ease == EaseType.easeInQuad ? t * t : (t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t));
        Value = new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
        if (t < 1f) return;
        done = true;
        Destroy(this);
        if (onComplete != null)
        {
            GameObject receiver = onCompleteTarget != null ? onCompleteTarget : gameObject;
            receiver.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
        }
    }
}
