// Small replacement for iTween, written from its one call: RotateUpdate.
using UnityEngine;

public static class iTween
{
    /// <summary>
    /// Turns the object toward the given Euler angles, the short way round, by the share of the
    /// remaining turn that this frame's Time.deltaTime is of time.
    /// </summary>
    public static void RotateUpdate(GameObject target, Vector3 rotation, float time)
    {
        var e = target.transform.eulerAngles;
        float share = Mathf.Clamp01(Time.deltaTime / time);
        target.transform.Rotate(new Vector3(Mathf.DeltaAngle(e.x, rotation.x), Mathf.DeltaAngle(e.y, rotation.y), Mathf.DeltaAngle(e.z, rotation.z)) * share);
    }
}
