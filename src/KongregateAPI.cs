using UnityEngine;
using System;

[Serializable]
public class KongregateAPI : MonoBehaviour {
    /// <summary>
    /// Unity constructs components itself, so keep engine calls out of here.
    /// </summary>
    public KongregateAPI()
    {
    }
    public virtual void Main() {}
}
