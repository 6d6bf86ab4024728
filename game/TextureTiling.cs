/*
 * Rewrites the mesh UVs at Start: coordinates near 1 become the tiling values and those near 0
 * stay, so a quad corner at (1,1) becomes (tiling.x, tiling.y).
 */
using System;

[Serializable]
public class TextureTiling : UnityEngine.MonoBehaviour
{
    public UnityEngine.Vector2 tiling;

    public virtual void Start()
    {
        UnityEngine.Mesh mesh = ((UnityEngine.MeshFilter) GetComponent(typeof(UnityEngine.MeshFilter))).mesh;
        UnityEngine.Vector2[] uv = mesh.uv;
        for (int i = 0; i < uv.Length; i++)
        {
            if (uv[i].x > 0.99f)
                uv[i].x = tiling.x;

            if (uv[i].y > 0.99f)
                uv[i].y = tiling.y;
        }
        mesh.uv = uv;
    }
}
