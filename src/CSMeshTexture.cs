/*
 * Builds a unit quad in the XY plane centred on the origin and lets callers load a material, or a
 * texture for the current material, from a resource path through ResourceMgr.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class CSMeshTexture : CSMeshModel
{
    #region Value
    private Vector3[] Vertices;
    private Vector2[] UV;
    private int[] Triangles;
    #endregion

    #region Override
    public override void Initialize()
    {
        // base.Initialize fills the arrays through the overrides; no normals are supplied, so they
        // are computed here, and the bounds are recomputed so culling sees the quad.
        base.Initialize();

        Mesh mesh = new Mesh();
        mesh.name = "Mesh Texture";

        GetComponent<MeshFilter>().mesh = mesh;
        mesh.vertices = Vertices;
        mesh.uv = UV;
        mesh.triangles = Triangles;
        mesh.RecalculateNormals();              // 꼭 해줘야한다.
        mesh.RecalculateBounds();               // 꼭 해줘야한다.
    }

    /// <summary>
    /// Replaces the whole material; OnCreateTexture only assigns a texture when a material is
    /// present, so it is meant to follow this.
    /// </summary>
    public void OnCreateMaterial(string a_Path)
    {
        MeshRenderer mr = GetComponent<MeshRenderer>();

        if(mr != null)
        {
            mr.material = TSingleton<ResourceMgr>.Instance.OnLoad<Material>(a_Path);
        }
    }

    public void OnCreateTexture(string a_Path)
    {
        MeshRenderer mr = GetComponent<MeshRenderer>();

        if(mr != null && mr.material != null)
        {
            mr.material.mainTexture = TSingleton<ResourceMgr>.Instance.OnLoad<Texture>(a_Path);
        }
    }

    protected override void SetVertices()
    {
        base.SetVertices();

        Vertices = new Vector3[]
        {
            new Vector3(-0.5f,  0.5f, 0f),  // 0
            new Vector3( 0.5f,  0.5f, 0f),  // 1
            new Vector3(-0.5f, -0.5f, 0f),  // 2
            new Vector3( 0.5f, -0.5f, 0f),  // 3
        };
    }

    protected override void SetUV()
    {
        base.SetUV();

        UV = new Vector2[]
            {
                new Vector2(0f, 1f),        // 0
                new Vector2(1f, 1f),        // 1
                new Vector2(0f, 0f),        // 2
                new Vector2(1f, 0f),        // 3
            };
    }

    protected override void SetTriangles()
    {
        base.SetTriangles();

        // Both triangles wind clockwise seen from -z, so the quad's visible face looks toward -z.
        Triangles = new int[]
            {
                0, 1, 2,
                2, 1, 3,
            };
    }
    #endregion
}
