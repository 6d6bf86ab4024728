/*
 * Gives the attached camera an orthographic projection sheared by depth at angle degrees, applied
 * on enable and reset to Unity's default projection on disable.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class Oblique: MonoBehaviour {
	public float zOffset;
	public float angle = 45f;
	public float zScale = 0.5f;

	public void Apply() {
		camera.orthographic = true;
		float halfSize = camera.orthographicSize;
		float halfWidth = camera.aspect * halfSize;
		Matrix4x4 m = Matrix4x4.Ortho(-halfWidth, halfWidth, -halfSize, halfSize, camera.nearClipPlane, camera.farClipPlane);

		float z = zScale / halfSize;
		m[0, 2] = z * Mathf.Sin(angle * Mathf.Deg2Rad * -1f);
		m[1, 2] = -z * Mathf.Cos(angle * Mathf.Deg2Rad * -1f);
		// Offsets cancel the shear at depth zOffset, so geometry at that depth stays unshifted.
		m[0, 3] = -zOffset * m[0, 2];
		m[1, 3] = -zOffset * m[1, 2];
		camera.projectionMatrix = m;
	}

	void OnEnable() {
		Apply();
	}

	void OnDisable() {
		camera.ResetProjectionMatrix();
	}
}
