/*
 * Spins the object about its local back axis at speed degrees per second.
 */
using System;

[Serializable]
public class Rotate : UnityEngine.MonoBehaviour
{
    public float speed;

    public virtual void Update()
        => gameObject.transform.Rotate((UnityEngine.Vector3.back * speed) * UnityEngine.Time.deltaTime);
}
