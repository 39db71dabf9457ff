// Stand-in for iTween, the third-party Unity tweening library, which no registry here serves: a
// small working replacement written from its callers, tweening on the Unity stand-in's frames.
// Each call adds a tween component to the target that waits "delay" seconds, then runs for "time"
// seconds, eased by "easeType" when given, and at the end sends "oncomplete" to the target.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInOutSine,
    }

    private string method;
    private Hashtable args;
    private float elapsed;
    private bool running;
    private Vector3 from;
    private Vector3 to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    // onupdate に from から to までの値を毎フレーム送る.
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, "value", args);
    }

    // ワールド座標 position まで動かす.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, "move", args);
    }

    // ローカルスケールの x, y を動かす(z はそのまま).
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, "scale", args);
    }

    private static void Launch(GameObject target, string method, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.method = method;
        tween.args = args;
    }

    private float Get(string key, float defaultValue)
    {
        return args.Contains(key) ? System.Convert.ToSingle(args[key]) : defaultValue;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float delay = Get("delay", 0f);
        if (elapsed < delay)
        {
            return;
        }
        if (!running)
        {
            running = true;
            if (method == "value")
            {
                from = new Vector3(Get("from", 0f), 0f, 0f);
                to = new Vector3(Get("to", 0f), 0f, 0f);
            }
            else
            {
                from = method == "move" ? transform.position : transform.localScale;
                to = method == "move" ? (Vector3)args["position"] : new Vector3(Get("x", from.x), Get("y", from.y), from.z);
            }
        }

        float rate = System.Math.Min(1f, (elapsed - delay) / Get("time", 1f));
        float eased = args.Contains("easeType") ? (float)(-0.5 * (System.Math.Cos(System.Math.PI * rate) - 1)) : rate;
        Vector3 current = from + (to - from) * eased;
        if (method == "value" && args.Contains("onupdate"))
        {
            gameObject.SendMessage((string)args["onupdate"], current.x);
        }
        else if (method == "move")
        {
            transform.position = current;
        }
        else if (method == "scale")
        {
            transform.localScale = current;
        }

        if (rate >= 1f)
        {
            gameObject.RemoveComponent(this);
            if (args.Contains("oncomplete"))
            {
                gameObject.SendMessage((string)args["oncomplete"]);
            }
        }
    }
}
