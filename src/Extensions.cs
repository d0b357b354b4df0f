/*
 * Extension methods that fetch the Animator, TextMesh or SpriteRenderer component attached to a
 * GameObject or Transform, plus a helper that returns a copy of a string with one character
 * replaced. Each getter is a single GetComponent call, so it returns null when that component is
 * absent.
 */
using System;
using System.Text;
using UnityEngine;

static class Extensions
{
    public static Animator Animator(this GameObject gameObject)
    {
        return gameObject.GetComponent<Animator>();
    }

    public static TextMesh TextMesh(this GameObject gameObject)
    {
        return gameObject.GetComponent<TextMesh>();
    }

    public static SpriteRenderer SpriteRenderer(this GameObject gameObject)
    {
        return gameObject.GetComponent<SpriteRenderer>();
    }

    public static Animator Animator(this Transform transform)
    {
        return transform.GetComponent<Animator>();
    }

    public static TextMesh TextMesh(this Transform transform)
    {
        return transform.GetComponent<TextMesh>();
    }

    public static SpriteRenderer SpriteRenderer(this Transform transform)
    {
        return transform.GetComponent<SpriteRenderer>();
    }

    public static string ReplaceAt(this string input, int index, char newChar)
    {
        if (input == null)
        {
            throw new ArgumentNullException("input");
        }
        // The input is never changed, since strings are immutable; for example, "cat".ReplaceAt(0,
        // 'b') returns "bat". An index outside 0 to Length - 1 throws an out-of-range exception
        // here.
        StringBuilder builder = new StringBuilder(input);
        builder[index] = newChar;
        return builder.ToString();
    }

}
