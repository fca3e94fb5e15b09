// Stand-in for iTween: a small working replacement, written from its callers. Each tween is a component on its
// target that moves, scales or rotates it over time with the named easing while the target is active, lands
// exactly on the end value and then removes itself. Keys are matched without regard to case.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutQuart,
        easeOutQuint,
        easeInOutSine,
        easeInBounce,
        easeOutBounce
    }

    enum Kind
    {
        Move,
        Scale,
        Rotate,
        PunchRotation,
        PunchScale
    }

    Kind kind;
    Vector3 from;
    Vector3 to;
    float time;
    float delay;
    float elapsed;
    EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveFrom(GameObject target, Hashtable args) => Begin(target, args, Kind.Move, true);

    public static void MoveTo(GameObject target, Hashtable args) => Begin(target, args, Kind.Move, false);

    public static void ScaleFrom(GameObject target, Hashtable args) => Begin(target, args, Kind.Scale, true);

    public static void ScaleTo(GameObject target, Hashtable args) => Begin(target, args, Kind.Scale, false);

    public static void RotateFrom(GameObject target, Hashtable args) => Begin(target, args, Kind.Rotate, true);

    public static void PunchRotation(GameObject target, Vector3 amount, float time)
    {
        Begin(target, Hash("amount", amount, "time", time), Kind.PunchRotation, false);
    }

    public static void PunchScale(GameObject target, Vector3 amount, float time)
    {
        Begin(target, Hash("amount", amount, "time", time), Kind.PunchScale, false);
    }

    static void Begin(GameObject target, Hashtable args, Kind kind, bool isFrom)
    {
        // Each call adds another tween component, even when one of the same kind is already
        // running on the target; iTween itself stops conflicting tweens of that kind first.
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        var e = args["easetype"];
        // With no easetype key the ease is linear here; iTween's own default is easeOutExpo, which
        // this stub does not offer.
        tween.ease = e is EaseType type ? type : e == null ? EaseType.linear : Enum.Parse<EaseType>(e.ToString(), true);
        var now = tween.Current();
        var given = kind == Kind.Scale ? (Vector3)args["scale"] : kind >= Kind.PunchRotation ? (Vector3)args["amount"]
            : new Vector3(Axis(args, "x", now.x), Axis(args, "y", now.y), Axis(args, "z", now.z));
        tween.from = isFrom ? given : now;
        tween.to = isFrom ? now : given;
        if (isFrom)
        {
            tween.Apply(given);
        }
    }

    static float Axis(Hashtable args, string key, float current) => args.Contains(key) ? Convert.ToSingle(args[key]) : current;

    Vector3 Current()
    {
        return kind == Kind.Move ? transform.position : kind == Kind.Rotate ? transform.eulerAngles
            : kind == Kind.PunchRotation ? transform.localRotation.eulerAngles : transform.localScale;
    }

    void Apply(Vector3 value)
    {
        if (kind == Kind.Move)
        {
            transform.position = value;
        }
        else if (kind == Kind.Rotate)
        {
            transform.rotation = Quaternion.Euler(value);
        }
        else if (kind == Kind.PunchRotation)
        {
            transform.localRotation = Quaternion.Euler(value);
        }
        else
        {
            transform.localScale = value;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        float t = time <= 0 ? 1f : Math.Min(1f, (elapsed - delay) / time);
        if (kind >= Kind.PunchRotation)
        {
            // Swings about the start value, by up to the amount, dying away to nothing at the end.
            Apply(from + to * (MathF.Sin(t * MathF.PI * 6) * (1 - t)));
        }
        else
        {
            Apply(from + (to - from) * Ease(t));
        }
        if (t >= 1f)
        {
            Destroy(this);
        }
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.easeOutQuart:
                return 1 - MathF.Pow(1 - t, 4);
            case EaseType.easeOutQuint:
                return 1 - MathF.Pow(1 - t, 5);
            case EaseType.easeInOutSine:
                return (1 - MathF.Cos(MathF.PI * t)) / 2;
            case EaseType.easeInBounce:
                return 1 - Bounce(1 - t);
            case EaseType.easeOutBounce:
                return Bounce(t);
            default:
                return t;
        }
    }

    static float Bounce(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1 / d)
        {
            return n * t * t;
        }
        if (t < 2 / d)
        {
            t -= 1.5f / d;
            return n * t * t + 0.75f;
        }
        if (t < 2.5f / d)
        {
            t -= 2.25f / d;
            return n * t * t + 0.9375f;
        }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }
}
