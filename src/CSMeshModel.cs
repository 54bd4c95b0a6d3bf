/*
 * Base for procedural meshes: Initialize fills vertices, normals, UVs and triangles in that order
 * through overridable hooks that do nothing here.
 */
using UnityEngine;

public class CSMeshModel : MonoBehaviour 
{
    public virtual void Initialize()
    {
        SetVertices();
        SetNormals();
        SetUV();
        SetTriangles();
    }
    protected virtual void SetVertices()    {}
    protected virtual void SetUV()          {}
    protected virtual void SetTriangles()   {}
    protected virtual void SetNormals()     {}
}
