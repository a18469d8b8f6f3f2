// Stand-in for the iTween animation library: a small working replacement in which each tween is a component on its target that runs over its time on the engine's clock; every ease type runs linear.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutQuad, easeInOutQuad, easeOutCubic, easeInCubic, easeOutBack, easeOutElastic, easeInOutExpo }

    public enum LoopType { none, loop, pingPong }

    private string kind;
    private Hashtable args;
    private float duration, elapsed;
    private bool begun;
    private Vector3 start;
    private float startAlpha;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);

    public static void ScaleTo(GameObject target, Vector3 scale, float time) => ScaleTo(target, Hash("scale", scale, "time", time));

    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);

    public static void ScaleBy(GameObject target, Hashtable args) => Launch(target, "scaleBy", args);

    public static void FadeTo(GameObject target, float alpha, float time) => Launch(target, "fade", Hash("alpha", alpha, "time", time));

    public static void PunchScale(GameObject target, Vector3 amount, float time) => Launch(target, "punch", Hash("amount", amount, "time", time));

    public static void ShakePosition(GameObject target, Vector3 amount, float time) => Launch(target, "shake", Hash("amount", amount, "time", time));

    /// <summary>Runs "from" to "to" (float or Vector2; an int runs as a float) and calls "onupdate" with each value.</summary>
    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, "value", args);

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    private static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        // Only "time" is read here, so "delay" is ignored and every tween starts on its first
        // frame, whereas iTween waits out a given delay.
        tween.duration = Convert.ToSingle(args["time"] ?? 1f);
    }

    private void Update()
    {
        if (!begun)
        {
            begun = true;
            start = kind == "move" || kind == "shake" ? transform.position : transform.localScale;
            startAlpha = Alpha;
        }
        elapsed += Time.deltaTime;
        float phase = elapsed / duration;
        // Only pingPong repeats in this stub, and a looptype of loop ends after one run just like
        // none; iTween restarts a looping tween from the beginning each time.
        bool pingPong = args["looptype"] is LoopType loop && loop == LoopType.pingPong;
        float t = pingPong ? (phase % 2 < 1 ? phase % 1 : 1 - phase % 1) : Math.Min(phase, 1);
        Apply(t);
        if (!pingPong && phase >= 1)
        {
            enabled = false;
            Destroy(this);
            if (args["oncomplete"] is string method) ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(method);
        }
    }

    private void Apply(float t)
    {
        switch (kind)
        {
            case "move": transform.position = Lerp(start, (Vector3)args["position"], t); break;
            case "scale": transform.localScale = Lerp(start, (Vector3)args["scale"], t); break;
            case "scaleBy": transform.localScale = Lerp(start, Vector3.Scale(start, (Vector3)args["amount"]), t); break;
            case "fade": Alpha = startAlpha + (Convert.ToSingle(args["alpha"]) - startAlpha) * t; break;
            case "punch": transform.localScale = start + (Vector3)args["amount"] * (float)(Math.Sin(Math.PI * 2 * t) * (1 - t)); break;
            case "shake": transform.position = start + (Vector3)args["amount"] * (t < 1 ? UnityEngine.Random.Range(-1f, 1f) * (1 - t) : 0); break;
            // This stub needs "onupdatetarget". Without it the cast gives null and SendMessage
            // throws, whereas iTween sends onupdate to the tween's own object.
            case "value": ((GameObject)args["onupdatetarget"]).SendMessage((string)args["onupdate"], Value(args["from"], args["to"], t)); break;
        }
    }

    private static Vector3 Lerp(Vector3 from, Vector3 to, float t) => from + (to - from) * t;

    private static object Value(object from, object to, float t)
    {
        switch (from)
        {
            case Vector2 v: return (Vector2)Lerp(v, (Vector2)to, t);
            default: return Convert.ToSingle(from) + (Convert.ToSingle(to) - Convert.ToSingle(from)) * t;
        }
    }

    /// <summary>The alpha of the colour on the target: a TextMesh, a SpriteRenderer or a UI graphic.</summary>
    private float Alpha
    {
        get => GetComponent<TextMesh>()?.color.a ?? GetComponent<SpriteRenderer>()?.color.a ?? GetComponent<Graphic>()?.color.a ?? 1;
        set
        {
            if (GetComponent<TextMesh>() is TextMesh text) text.color = WithAlpha(text.color, value);
            if (GetComponent<SpriteRenderer>() is SpriteRenderer sprite) sprite.color = WithAlpha(sprite.color, value);
            if (GetComponent<Graphic>() is Graphic graphic) graphic.color = WithAlpha(graphic.color, value);
        }
    }

    private static Color WithAlpha(Color color, float alpha) => new Color(color.r, color.g, color.b, alpha);
}
