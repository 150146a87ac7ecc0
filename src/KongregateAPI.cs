/*
 * Declares a serializable Unity component whose one declared method, Main, is empty and
 * overridable.
 */
using UnityEngine;
using System;

[Serializable]
public class KongregateAPI : MonoBehaviour {
    public virtual void Main() {}
}
