/*
 * Eases the camera each frame toward the target, whose position is first clamped into the
 * rectangle between the two anchors, so the view stops at those edges; z is never changed.
 */
using System;

[Serializable]
public class CameraFollow : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform target;
    public float damping;
    public UnityEngine.Vector2 bottomLeftAnchor;
    public UnityEngine.Vector2 topRightAnchor;

    public virtual void LateUpdate()
    {
        UnityEngine.Vector3 goal = target.position;
        if (goal.x < bottomLeftAnchor.x)
            goal.x = bottomLeftAnchor.x;
        else if (goal.x > topRightAnchor.x)
            goal.x = topRightAnchor.x;

        if (goal.y < bottomLeftAnchor.y)
            goal.y = bottomLeftAnchor.y;
        else if (goal.y > topRightAnchor.y)
            goal.y = topRightAnchor.y;

        // Lerp by damping*deltaTime closes that fraction of the remaining gap each frame, e.g.
        // damping 5 at 60 fps closes about 8%; Lerp clamps a product above 1, which snaps straight
        // to the goal.
        float x = UnityEngine.Mathf.Lerp(transform.position.x, goal.x, (damping * UnityEngine.Time.deltaTime));
        UnityEngine.Vector3 vector = transform.position;
        vector.x = x;
        transform.position = vector;
        float y = UnityEngine.Mathf.Lerp(transform.position.y, goal.y, (damping * UnityEngine.Time.deltaTime));
        UnityEngine.Vector3 vector2 = transform.position;
        vector2.y = y;
        transform.position = vector2;
    }
}
