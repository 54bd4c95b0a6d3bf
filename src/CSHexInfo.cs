/*
 * Hex grid geometry constants, conversions from grid indices to world positions, and the tile data
 * types. All sizes derive from outer radius 10. The inner radius is sqrt(100 − 25) ≈ 8.66, so a
 * cell is about 17.32 wide and 20 tall.
 */
using System;
using UnityEngine;

public class CSHexInfo
{
    //가로 cell sprite
    public static float HexMargin = 1.0f;
    public static float HexOuterRadius = 10.0f;

    public static float HexInnerRadius = (float)Math.Sqrt(HexOuterRadius * HexOuterRadius - HexOuterRadius / 2.0f * (HexOuterRadius / 2.0f));


    public static float HexW = HexInnerRadius * 2.0f;
    public static float HexH = HexOuterRadius * 2.0f;

    public static float HexHalfW = HexW / 2.0f;
    public static float HexHalfH = HexH / 2.0f;


    //unity의 위치값을가져옴
    public static Vector3 GetPosition(int a_X, int a_Z)
    {
        Vector3 pos;

        // Each row shifts half a cell to the right, rows are 0.75 of the cell height apart, and
        // there is a half-height offset. For example, (1, 2) gives x = 2 × 17.32 ≈ 34.64 and z = 2
        // × 15 + 10 = 40.
        pos.x = (a_X + a_Z * 0.5f) * (HexW);
        pos.y = 0.0f;
        pos.z = a_Z * (HexHalfH * 1.5f) + (HexHalfH);

        return pos;
    }


    //cell size위치값을가져옴
    public static Vector3 GetCenterPosition(float a_Width, float a_Height)
    {
        Vector3 pos;

        pos.x = a_Width * HexW;
        pos.y = 0.0f;
        // Returns half the extent of a block of cells, with rows overlapping by a quarter of the
        // height. For width 3 and height 2, x = 3 × 17.32 / 2 ≈ 25.98 and z = (2 × 20 − 5 × 1) / 2
        // = 17.5.
        pos.z = a_Height * HexH - HexHalfH / 2f * (a_Height - 1);

        return pos / 2;
    }
}




public class CSHexTile : CSTile
{
    public void SetHexCoordinates(int a_X, int a_Y, int a_Z)
    {
        m_IndexX = a_X;
        m_IndexY = a_Y;
        m_IndexZ = a_Z;
    }
}


/// <summary>
/// 타일 데이터들
/// </summary>
public class CSTile
{
    public CSEnum.MAP.TILE_TYPE m_TileType;             //일단장애물만

    public long m_IndexX;
    public long m_IndexY;
    public long m_IndexZ;

    public long m_TileGroup;                            //타일 그룹
    public long m_TilePoint;                            //중심지역

    public long[] m_TileAround;                         //인접 블록정보
};
