using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class GameUtils {
    /// <summary>
    /// Jumps the animator's current state to a normalized time.
    /// </summary>
    public static void SetTimeForCurrentClip(Animator animator, float normalizedTime, int layer) {
        animator.Play(animator.GetCurrentAnimatorStateInfo(layer).fullPathHash, layer, normalizedTime);
    }

    /// <summary>
    /// Runs the action after a delay, as a coroutine of owner, so it stops with it.
    /// </summary>
    public static Coroutine DelayedEvent(MonoBehaviour owner, float delay, Action action) {
        return owner.StartCoroutine(Delayed(delay, action));
    }

    private static IEnumerator Delayed(float delay, Action action) {
        yield return new WaitForSeconds(delay);
        action();
    }

    public static Vector3 Translate(this Vector3 position, float x, float y, float z) {
        return position + new Vector3(x, y, z);
    }

    public static void ChangeAlpha(this Graphic graphic, float alpha) {
        graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, alpha);
    }

    public static void Shuffle<T>(this IList<T> list) {
        for (var i = list.Count - 1; i > 0; i--) {
            var j = UnityEngine.Random.Range(0, i + 1);
            var swap = list[i];
            list[i] = list[j];
            list[j] = swap;
        }
    }
}
