// Stand-in for the iTween animation library: each tween is printed, not drawn.
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Tweens that print what they would animate
/// </summary>
public static class iTween
{
    public enum EaseType
    {
        easeInOutBack
    }

    // Arguments from name and value pairs
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void RotateBy(GameObject target, Hashtable args) =>
        Debug.Log("iTween.RotateBy " + target.name + " " + string.Join(" ", args.Keys.Cast<object>().Select(k => k + "=" + args[k])));

    public static void ShakeRotation(GameObject target, Vector3 amount, float time) =>
        Debug.Log("iTween.ShakeRotation " + target.name + " " + amount + " " + time + "s");
}

/// <summary>
/// iTween's punch tween
/// </summary>
public static class iTweenExtensions
{
    public static void PunchScale(GameObject target, Vector3 amount, float time, float delay) =>
        Debug.Log("iTween.PunchScale " + target.name + " " + amount + " " + time + "s");
}
