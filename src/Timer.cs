using System;
using System.Collections;
using UnityEngine;

public class Timer
{
    /// <summary>
    /// Runs the action that many seconds later, as a coroutine of the owner.
    /// </summary>
    public static void Schedule(MonoBehaviour owner, float seconds, Action action)
    {
        owner.StartCoroutine(Wait(seconds, action));
    }

    static IEnumerator Wait(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
