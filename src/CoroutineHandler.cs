using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that is not a MonoBehaviour (or whose object may go away), on a hidden
/// host object that survives scene loads.
/// </summary>
public class CoroutineHandler : MonoBehaviour
{
    private static CoroutineHandler host;

    private static CoroutineHandler Host
    {
        get
        {
            if (host == null)
            {
                GameObject obj = new GameObject("CoroutineHandler");
                DontDestroyOnLoad(obj);
                host = obj.AddComponent<CoroutineHandler>();
            }
            return host;
        }
    }

    public static Coroutine StartStaticCoroutine(IEnumerator routine)
    {
        return Host.StartCoroutine(routine);
    }

    public static void StopStaticCoroutine(Coroutine coroutine)
    {
        if (coroutine != null && host != null)
        {
            host.StopCoroutine(coroutine);
        }
    }
}
