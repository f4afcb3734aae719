// Stand-in for the iTween tween asset: MoveTo slides an object's local position linearly over
// scaled time to the hash's x, y and z (a key left out keeps its value). easeType and islocal are
// accepted; a new MoveTo on an object replaces the one running there.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutBounce
    }

    Vector3 from, to;
    float time, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        Vector3 start = target.transform.localPosition;
        tween.from = start;
        tween.to = new Vector3(Value(args, "x", start.x), Value(args, "y", start.y), Value(args, "z", start.z));
        tween.time = Convert.ToSingle(args["time"]);
        tween.elapsed = 0;
    }

    static float Value(Hashtable args, string key, float keep) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : keep;

    void Update()
    {
        if (elapsed >= time)
            return;
        elapsed += Time.deltaTime;
        if (elapsed > time - 0.0001f)
            elapsed = time;
        transform.localPosition = from + (to - from) * (elapsed / time);
    }
}
