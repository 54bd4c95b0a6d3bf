/*
 * Builds a hexagonal prism one unit tall, from y 0 down to y -1, on the attached MeshFilter.
 * Initialize lets the base class call the overridden fill methods, which set the public arrays,
 * then copies the arrays into a new mesh. The 24 vertices form four rings of the same six corners:
 * the top cap, the upper and lower edges of the walls, and the bottom cap. Corners are repeated
 * because a vertex carries one normal and one UV, so caps and walls need separate copies to meet
 * at a hard edge.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class CSMeshModelHexagon : CSMeshModel
{
    #region Value
    public Vector3[] Vertices;
    public Vector3[] Normals;
    public Vector2[] UV;
    public int[] Triangles;
    #endregion

    #region Override
    public override void Initialize()
    {
        // The overridden Set methods run here through virtual dispatch, so the arrays are filled
        // before they are read below.
        base.Initialize();

        Mesh mesh = new Mesh();
        mesh.name = "Hexagon Mesh";

        GetComponent<MeshFilter>().mesh = mesh;
        // Vertices must be assigned before triangles, since Unity rejects indices beyond the
        // current vertex count; the UV and normal arrays must match its 24 entries.
        mesh.vertices = Vertices;
        mesh.uv = UV;
        mesh.triangles = Triangles;
        mesh.normals = Normals;
    }

    protected override void SetVertices()
    {
        base.SetVertices();

        // Corners lie at z = ±HexHalfH on the axis and at x = ±HexHalfW with z = ±HexHalfH/2, so
        // the hexagon points toward +z and -z and spans 2·HexHalfW across x.
        Vertices = new Vector3[]
            {
                // 1
                new Vector3(         0f, 0f, CSHexInfo.HexHalfH),                       // 0
                new Vector3(-CSHexInfo.HexHalfW, 0f, CSHexInfo.HexHalfH * 0.5f),        // 1
                new Vector3(-CSHexInfo.HexHalfW, 0f, -CSHexInfo.HexHalfH * 0.5f),       // 2
                new Vector3(         0f, 0f, -CSHexInfo.HexHalfH),                      // 3
                new Vector3( CSHexInfo.HexHalfW, 0f, -CSHexInfo.HexHalfH * 0.5f),       // 4
                new Vector3( CSHexInfo.HexHalfW, 0f, CSHexInfo.HexHalfH * 0.5f),        // 5

                // 2
                new Vector3(         0f, 0f,  CSHexInfo.HexHalfH),                      // 6
                new Vector3(-CSHexInfo.HexHalfW, 0f,  CSHexInfo.HexHalfH * 0.5f),       // 7
                new Vector3(-CSHexInfo.HexHalfW, 0f, -CSHexInfo.HexHalfH * 0.5f),       // 8
                new Vector3(         0f, 0f, -CSHexInfo.HexHalfH),                      // 9
                new Vector3( CSHexInfo.HexHalfW, 0f, -CSHexInfo.HexHalfH * 0.5f),       // 10
                new Vector3( CSHexInfo.HexHalfW, 0f,  CSHexInfo.HexHalfH * 0.5f),       // 11

                // 3
                new Vector3(         0f, -1f, CSHexInfo.HexHalfH),                      // 12
                new Vector3(-CSHexInfo.HexHalfW, -1f, CSHexInfo.HexHalfH * 0.5f),       // 13
                new Vector3(-CSHexInfo.HexHalfW, -1f, -CSHexInfo.HexHalfH * 0.5f),      // 14
                new Vector3(         0f, -1f, -CSHexInfo.HexHalfH),                     // 15
                new Vector3( CSHexInfo.HexHalfW, -1f, -CSHexInfo.HexHalfH * 0.5f),      // 16
                new Vector3( CSHexInfo.HexHalfW, -1f, CSHexInfo.HexHalfH * 0.5f),       // 17

                // 4
                new Vector3(         0f, -1f, CSHexInfo.HexHalfH),                      // 18
                new Vector3(-CSHexInfo.HexHalfW, -1f, CSHexInfo.HexHalfH * 0.5f),       // 19
                new Vector3(-CSHexInfo.HexHalfW, -1f, -CSHexInfo.HexHalfH * 0.5f),      // 20
                new Vector3(         0f, -1f, -CSHexInfo.HexHalfH),                     // 21
                new Vector3( CSHexInfo.HexHalfW, -1f, -CSHexInfo.HexHalfH * 0.5f),      // 22
                new Vector3( CSHexInfo.HexHalfW, -1f, CSHexInfo.HexHalfH * 0.5f),       // 23
            };
    }

    protected override void SetNormals()
    {
        base.SetNormals();

        // Cap rings point straight up or down, and each wall vertex points from the axis out
        // through its own corner, so the walls shade smoothly around the prism rather than as six
        // flat faces.
        Normals = new Vector3[]
            {
                // 1
                new Vector3(0f, 1f, 0f),        // 0
                new Vector3(0f, 1f, 0f),        // 1
                new Vector3(0f, 1f, 0f),        // 2
                new Vector3(0f, 1f, 0f),        // 3
                new Vector3(0f, 1f, 0f),        // 4
                new Vector3(0f, 1f, 0f),        // 5

                // 2
                new Vector3(0f, 0f, 1f),        // 6
                new Vector3(-CSHexInfo.HexHalfW, 0f, CSHexInfo.HexHalfH * 0.5f).normalized,        // 7
                new Vector3(-CSHexInfo.HexHalfW, 0f, -CSHexInfo.HexHalfH * 0.5f).normalized,       // 8
                new Vector3(0f, 0f, -1f),       // 9
                new Vector3(CSHexInfo.HexHalfW, 0f, -CSHexInfo.HexHalfH * 0.5f).normalized,        // 10
                new Vector3(CSHexInfo.HexHalfW, 0f, CSHexInfo.HexHalfH * 0.5f).normalized,         // 11

                // 3
                new Vector3(0f, 0f, 1f),        // 12
                new Vector3(-CSHexInfo.HexHalfW, 0f, CSHexInfo.HexHalfH * 0.5f).normalized,        // 13
                new Vector3(-CSHexInfo.HexHalfW, 0f, -CSHexInfo.HexHalfH * 0.5f).normalized,       // 14
                new Vector3(0f, 0f, -1f),       // 15
                new Vector3(CSHexInfo.HexHalfW, 0f, -CSHexInfo.HexHalfH * 0.5f).normalized,        // 16
                new Vector3(CSHexInfo.HexHalfW, 0f, CSHexInfo.HexHalfH * 0.5f).normalized,         // 17

                // 4
                new Vector3(0f, -1f, 0f),       // 18
                new Vector3(0f, -1f, 0f),       // 19
                new Vector3(0f, -1f, 0f),       // 20
                new Vector3(0f, -1f, 0f),       // 21
                new Vector3(0f, -1f, 0f),       // 22
                new Vector3(0f, -1f, 0f),       // 23
            };
    }

    protected override void SetUV()
    {
        base.SetUV();

        // Cap rings map the six corners onto a hexagon inside the unit UV square, with the -x
        // corners at u = 1 and the +x corners at u = 0.
        UV = new Vector2[]
            {
                // 1
                new Vector2(0.5f, 1f),          // 0
                new Vector2(1f, 0.75f),         // 1
                new Vector2(1f, 0.25f),         // 2
                new Vector2(0.5f, 0f),          // 3
                new Vector2(0f, 0.25f),         // 4
                new Vector2(0f, 0.75f),         // 5

                // 2
                new Vector2(0.5f, 1f),          // 6
                new Vector2(1f, 0.75f),         // 7
                new Vector2(1f, 0.25f),         // 8
                new Vector2(0.5f, 0f),          // 9
                new Vector2(0f, 0.25f),         // 10
                new Vector2(0f, 0.75f),         // 11

                // 3
                new Vector2(0f, 0.75f),         // 12
                new Vector2(0.5f, 1f),          // 13
                new Vector2(1f, 0.75f),         // 14
                new Vector2(1f, 0.25f),         // 15
                new Vector2(0.5f, 0f),          // 16
                new Vector2(0f, 0.25f),         // 17

                // 4
                new Vector2(0.5f, 1f),          // 18
                new Vector2(1f, 0.75f),         // 19
                new Vector2(1f, 0.25f),         // 20
                new Vector2(0.5f, 0f),          // 21
                new Vector2(0f, 0.25f),         // 22
                new Vector2(0f, 0.75f),         // 23
            };
    }

    protected override void SetTriangles()
    {
        base.SetTriangles();

        // There are four triangles for each cap and two for each of the six walls, 20 in all. The
        // top triangles wind clockwise seen from above, which is Unity's front face. The bottom
        // ring uses the opposite order so it faces down. Each wall pair joins ring 2 to ring 3
        // along one edge.
        Triangles = new int[]
            {
                // 1
                1, 0, 5,
                2, 4, 3,
                2, 1, 4,
                1, 5, 4,

                // 2
                7, 12, 6,
                7, 13, 12,
                8, 13, 7,
                8, 14, 13,
                9, 14, 8,
                9, 15, 14,
                10, 15, 9,
                10, 16, 15,
                11, 16, 10,
                11, 17, 16,
                6, 17, 11,
                6, 12, 17,

                // 3
                19, 23, 18,
                20, 21, 22,
                20, 23, 19,
                20, 22, 23,
            };

        
    }
    #endregion
}
