// Stand-in for the tween library: MoveTo ("x"), RotateTo ("rotation") and PunchScale ("amount"),
// each over "time" seconds, frame by frame. A new tween of a kind stops the object's running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Move, Rotate, Punch }

    Kind kind;
    float duration, elapsed;
    Vector3 startPosition, amount, startScale;
    Quaternion startRotation, endRotation;
    float endX;

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween t = Begin(target, Kind.Move, args);
        t.startPosition = target.transform.position;
        // Only an x target is read here; iTween also moves along y or z, or to a position.
        t.endX = Convert.ToSingle(args["x"]);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        iTween t = Begin(target, Kind.Rotate, args);
        t.startRotation = target.transform.rotation;
        t.endRotation = Quaternion.Euler((Vector3)args["rotation"]);
    }

    public static void PunchScale(GameObject target, Hashtable args)
    {
        iTween t = Begin(target, Kind.Punch, args);
        t.startScale = target.transform.localScale;
        t.amount = (Vector3)args["amount"];
    }

    static iTween Begin(GameObject target, Kind kind, Hashtable args)
    {
        foreach (Component c in target.components.ToArray())
            if (c is iTween && ((iTween)c).kind == kind) DestroyImmediate(c);
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.duration = Convert.ToSingle(args["time"]);
        return t;
    }

    public void Update()
    {
        elapsed += Time.deltaTime;
        // Progress is linear here, while iTween eases with easeOutExpo by default.
        float f = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
        if (kind == Kind.Move)
        {
            Vector3 p = transform.position;
            p.x = startPosition.x + (endX - startPosition.x) * f;
            transform.position = p;
        }
        else if (kind == Kind.Rotate)
            transform.rotation = Quaternion.Lerp(startRotation, endRotation, f);
        else
            transform.localScale = startScale + amount * (Mathf.Sin(f * (float)Math.PI * 3) * (1 - f));
        if (f >= 1) Destroy(this);
    }
}
