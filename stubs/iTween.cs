// Stand-in for the iTween animation package: a tween is a component on its target that animates it
// over the time given, then removes itself.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    enum Kind { Scale, Move, ShakePosition, ShakeScale }

    Kind kind;
    Vector3 from, to, offset;
    float time, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        // An odd trailing argument is silently dropped here, whereas iTween logs an error and
        // returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    static void Add(GameObject target, Kind kind, Vector3 to, float time)
    {
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.from = kind == Kind.Move ? target.transform.position : target.transform.localScale;
        t.to = to;
        t.time = time;
    }

    static Vector3 Amount(Hashtable args) => new Vector3(Arg(args, "x"), Arg(args, "y"), Arg(args, "z"));
    static float Arg(Hashtable args, string key) => args[key] is float f ? f : 0f;

    public static void ScaleTo(GameObject target, Vector3 scale, float time) => Add(target, Kind.Scale, scale, time);
    public static void MoveTo(GameObject target, Vector3 position, float time) => Add(target, Kind.Move, position, time);
    public static void ShakePosition(GameObject target, Vector3 amount, float time) => Add(target, Kind.ShakePosition, amount, time);
    public static void ShakePosition(GameObject target, Hashtable args) => Add(target, Kind.ShakePosition, Amount(args), Arg(args, "time"));
    public static void ShakeScale(GameObject target, Hashtable args) => Add(target, Kind.ShakeScale, Amount(args), Arg(args, "time"));

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
        // Scale and move always run linearly here; iTween eases them with easeOutExpo by default.
        if (kind == Kind.Scale) transform.localScale = t < 1 ? Vector3.Lerp(from, to, t) : to;
        else if (kind == Kind.Move) transform.position = t < 1 ? Vector3.Lerp(from, to, t) : to;
        else
        {
            // A shake moves by the change of its offset, so other motion during it is kept.
            Vector3 shake = t < 1 ? Vector3.Scale(to, Random.insideUnitSphere) * (1 - t) : Vector3.zero;
            if (kind == Kind.ShakePosition) transform.position += shake - offset;
            else transform.localScale += shake - offset;
            offset = shake;
        }
        if (t >= 1) Destroy(this);
    }
}
