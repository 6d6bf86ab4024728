using System;

[Serializable]
public class CameraFollow : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform target;
    public float damping;
    public UnityEngine.Vector2 bottomLeftAnchor;
    public UnityEngine.Vector2 topRightAnchor;

    /// <summary>
    /// Runs in LateUpdate so the target has already moved this frame.
    /// </summary>
    public virtual void LateUpdate()
    {
        // The goal point is the target held inside the anchor box, each axis clamped on its own.
        UnityEngine.Vector3 position = target.position;
        if (!(position.x >= bottomLeftAnchor.x))
            position.x = bottomLeftAnchor.x;
        else if (!(position.x <= topRightAnchor.x))
            position.x = topRightAnchor.x;

        if (!(position.y >= bottomLeftAnchor.y))
            position.y = bottomLeftAnchor.y;
        else if (!(position.y <= topRightAnchor.y))
            position.y = topRightAnchor.y;

        // Lerp clamps its factor to [0,1], so damping * deltaTime of 1 or more snaps straight to
        // the goal. Example: damping 5 at 60 fps closes about 8% of the gap per frame.
        float num = UnityEngine.Mathf.Lerp(transform.position.x, position.x, (damping * UnityEngine.Time.deltaTime));
        UnityEngine.Vector3 vector = transform.position;
        vector.x = num;
        transform.position = vector;
        float x = UnityEngine.Mathf.Lerp(transform.position.y, position.y, (damping * UnityEngine.Time.deltaTime));
        UnityEngine.Vector3 vector2 = transform.position;
        vector2.y = x;
        transform.position = vector2;
    }
}
