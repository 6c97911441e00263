// Stand-in for the iTween tweening plug-in: MoveTo, ScaleTo, ValueTo, AudioTo and StopByName, driven
// by hashtables of named arguments (keys are case-insensitive). As in the plug-in, each tween is a
// component added to the target GameObject, so it runs only while that object is active and ends
// when the object is deactivated or destroyed. Tweens run over scaled game time (Time.deltaTime).
// Without an "easetype" key a tween uses easeInOutSine (the plug-in's own default is easeOutExpo).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInOutSine,
        easeInOutQuad,
        easeInQuint,
        easeOutQuart,
        easeOutBounce
    }

    enum Kind
    {
        Move,
        Scale,
        Value,
        Audio
    }

    // Game time is summed in float steps; a tween ends on the step that reaches its time within this.
    const float Tolerance = 1e-5f;

    // Every tween made and not yet over, for StopByName and for replacing one of the same kind.
    static readonly List<iTween> running = new List<iTween>();

    Kind kind;
    string tweenName;
    float duration = 1f, delay;
    EaseType ease = EaseType.easeInOutSine;
    bool isLocal;
    float? toX, toY;
    Vector3 toScale;
    float from, to;
    string onUpdate, onComplete;

    bool begun, over;
    float clock;
    int enables;
    Vector3 startVector;
    float startFloat;
    AudioSource audioSource;

    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            throw new ArgumentException("iTween.Hash needs an even number of arguments (name, value pairs).");
        }
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i].ToString()] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = Make(target, Kind.Move, args);
        tween.isLocal = Bool(args, "islocal");
        tween.toX = Has(args, "x") ? Float(args, "x", 0f) : (float?)null;
        tween.toY = Has(args, "y") ? Float(args, "y", 0f) : (float?)null;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        var tween = Make(target, Kind.Scale, args);
        var value = Get(args, "scale");
        tween.toScale = value is Vector3 v ? v : target.transform.localScale;
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        var tween = Make(target, Kind.Value, args);
        tween.from = Float(args, "from", 0f);
        tween.to = Float(args, "to", 0f);
        tween.onUpdate = Get(args, "onupdate") as string;
    }

    public static void AudioTo(GameObject target, Hashtable args)
    {
        var tween = Make(target, Kind.Audio, args);
        tween.to = Float(args, "volume", 1f);
    }

    public static void StopByName(string name)
    {
        foreach (var tween in running.ToArray())
        {
            if (tween.tweenName == name)
            {
                tween.End();
            }
        }
    }

    static iTween Make(GameObject target, Kind kind, Hashtable args)
    {
        running.RemoveAll(t => t == null || t.over);
        // A new move, scale or audio tween takes over from the running one of its kind; values run side by side.
        if (kind != Kind.Value)
        {
            foreach (var other in running.ToArray())
            {
                if (other.kind == kind && other.gameObject == target)
                {
                    other.End();
                }
            }
        }
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.tweenName = Get(args, "name") as string;
        tween.duration = Float(args, "time", 1f);
        tween.delay = Float(args, "delay", 0f);
        tween.onComplete = Get(args, "oncomplete") as string;
        var ease = Get(args, "easetype");
        if (ease is EaseType e)
        {
            tween.ease = e;
        }
        else if (ease is string s)
        {
            tween.ease = (EaseType)Enum.Parse(typeof(EaseType), s, true);
        }
        if (!running.Contains(tween))
        {
            running.Add(tween);
        }
        return tween;
    }

    void Awake()
    {
        // A copy made by Instantiate is a tween of its own.
        enables = 0;
        if (!running.Contains(this))
        {
            running.Add(this);
        }
    }

    void OnEnable()
    {
        // Enabled again after its object was deactivated: the tween ended with the deactivation.
        enables++;
        if (enables > 1)
        {
            End();
        }
    }

    void Update()
    {
        if (over)
        {
            return;
        }
        clock += Time.deltaTime;
        if (clock < delay - Tolerance)
        {
            return;
        }
        if (!begun)
        {
            Begin();
            if (over)
            {
                return;
            }
        }
        float elapsed = clock - delay;
        if (duration <= 0f || elapsed >= duration - Tolerance)
        {
            Apply(1f);
            End();
            if (onComplete != null)
            {
                gameObject.SendMessage(onComplete);
            }
            return;
        }
        Apply(Ease(ease, elapsed / duration));
    }

    // The start values are taken when the tween begins, after its delay.
    void Begin()
    {
        begun = true;
        switch (kind)
        {
            case Kind.Move:
                startVector = isLocal ? transform.localPosition : transform.position;
                break;
            case Kind.Scale:
                startVector = transform.localScale;
                break;
            case Kind.Value:
                startFloat = from;
                break;
            case Kind.Audio:
                audioSource = GetComponent<AudioSource>();
                if (audioSource == null)
                {
                    Debug.Log("iTween AudioTo: " + gameObject.name + " has no AudioSource.");
                    End();
                    return;
                }
                startFloat = audioSource.volume;
                break;
        }
    }

    // t is the eased progress; at 1 every value lands exactly on its end value.
    void Apply(float t)
    {
        bool end = t == 1f;
        switch (kind)
        {
            case Kind.Move:
                // Only the axes given move; the others keep whatever they are now.
                var p = isLocal ? transform.localPosition : transform.position;
                if (toX.HasValue)
                {
                    p.x = end ? toX.Value : Lerp(startVector.x, toX.Value, t);
                }
                if (toY.HasValue)
                {
                    p.y = end ? toY.Value : Lerp(startVector.y, toY.Value, t);
                }
                if (isLocal)
                {
                    transform.localPosition = p;
                }
                else
                {
                    transform.position = p;
                }
                break;
            case Kind.Scale:
                transform.localScale = end ? toScale : Vector3.Lerp(startVector, toScale, t);
                break;
            case Kind.Value:
                float value = end ? to : Lerp(startFloat, to, t);
                if (onUpdate != null)
                {
                    gameObject.SendMessage(onUpdate, value);
                }
                break;
            case Kind.Audio:
                audioSource.volume = end ? to : Lerp(startFloat, to, t);
                break;
        }
    }

    void End()
    {
        if (over)
        {
            return;
        }
        over = true;
        running.Remove(this);
        Destroy(this);
    }

    static float Lerp(float a, float b, float t)
    {
        return a + (b - a) * t;
    }

    // The easing curves: progress p in [0, 1] to eased progress (0 at the start, 1 at the end).
    static float Ease(EaseType type, float p)
    {
        switch (type)
        {
            case EaseType.easeInOutSine:
                return (float)(-(Math.Cos(Math.PI * p) - 1.0) / 2.0);
            case EaseType.easeInOutQuad:
                return p < 0.5f ? 2f * p * p : 1f - (2f - 2f * p) * (2f - 2f * p) / 2f;
            case EaseType.easeInQuint:
                return p * p * p * p * p;
            case EaseType.easeOutQuart:
                float q = 1f - p;
                return 1f - q * q * q * q;
            case EaseType.easeOutBounce:
                return Bounce(p);
            default:
                return p;
        }
    }

    // Four falling parabolas, each bounce lower and shorter than the one before.
    static float Bounce(float p)
    {
        const float k = 7.5625f, d = 2.75f;
        if (p < 1f / d)
        {
            return k * p * p;
        }
        if (p < 2f / d)
        {
            p -= 1.5f / d;
            return k * p * p + 0.75f;
        }
        if (p < 2.5f / d)
        {
            p -= 2.25f / d;
            return k * p * p + 0.9375f;
        }
        p -= 2.625f / d;
        return k * p * p + 0.984375f;
    }

    static object Get(Hashtable args, string key)
    {
        foreach (DictionaryEntry entry in args)
        {
            if (string.Equals(entry.Key.ToString(), key, StringComparison.OrdinalIgnoreCase))
            {
                return entry.Value;
            }
        }
        return null;
    }

    static bool Has(Hashtable args, string key)
    {
        return Get(args, key) != null;
    }

    static float Float(Hashtable args, string key, float fallback)
    {
        var value = Get(args, key);
        return value == null ? fallback : Convert.ToSingle(value, CultureInfo.InvariantCulture);
    }

    static bool Bool(Hashtable args, string key)
    {
        var value = Get(args, key);
        return value != null && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
    }
}
