/// <summary>
/// Tracks occupancy of a 3 by 3 battle grid, where each cell is BLUE, YELLOW or RED, and a RED cell
/// holds a commander id. BLUE and YELLOW cells both count as empty. Position-based methods convert
/// a position to grid indices through CSBattleData.GetMapIndex and hand off to index-based
/// overloads, most of which check bounds before touching m_CellData. Static helpers map a position
/// to row and column numbers 1 to 3 arithmetically, without reading the grid.
/// </summary>
public class CSBattleMap
{

    public static readonly int MAX_CELL_W = 3;
    public static readonly int MAX_CELL_H = 3;

    private enum CELLTYPE
    {
        BLUE,
        RED,
        YELLOW,
    }

    struct CellInfo
    {
        public CELLTYPE type;
        public long CMDID;
    }

    /// <summary>
    /// Indexed [x, y]; a freshly allocated array already holds BLUE cells with CMDID 0, because
    /// BLUE is the enum's first value.
    /// </summary>
    CellInfo[ , ] m_CellData = new CellInfo[MAX_CELL_W, MAX_CELL_H];

    public CSBattleMap()
    {

    }

    public void Init()
    {
        for ( int j = 0; j < MAX_CELL_W; j++ )
        {
            for ( int i = 0; i < MAX_CELL_H; i++ )
            {
                m_CellData[j, i].type = CELLTYPE.BLUE;
                m_CellData[j, i].CMDID = 0;
            }
        }
    }

    bool IsValidIndex( long xIndex, long yIndex )
    {
        // Both indices must lie in 0 to 2.
        if ( xIndex >= MAX_CELL_W || yIndex >= MAX_CELL_H )
            return false;
        if ( xIndex < 0 || yIndex < 0 )
            return false;

        return true;
    }

    public bool IsEmptyPosition( long position )
    {
        int xIndex;
        int yIndex;
        CSBattleData.GetMapIndex( ( int )position, out xIndex, out yIndex );

        return IsEmpty2( xIndex, yIndex );
    }

    public bool IsEmpty2( long xIndex, long yIndex )
    {
        if ( !IsValidIndex( xIndex, yIndex ) )
        {
            return false;
        }

        // Only RED blocks a cell, so a YELLOW cell is still empty; out-of-range indices count as
        // not empty.
        if ( m_CellData[xIndex, yIndex].type == CELLTYPE.RED )
        {
            return false;
        }

        return true;
    }
    public bool SetMapInfoInit( int position )
    {
        int xIndex;
        int yIndex;
        CSBattleData.GetMapIndex( position, out xIndex, out yIndex );

        return SetMapInfoInit( xIndex, yIndex );
    }
    public bool SetMapInfoInit( int xIndex, int yIndex )
    {
        if ( !IsValidIndex( xIndex, yIndex ) )
        {
            return false;
        }

        m_CellData[xIndex, yIndex].type = CELLTYPE.BLUE;
        m_CellData[xIndex, yIndex].CMDID = 0;
        return true;
    }

    /// <summary>
    /// 위치의 열번호(1-3)
    /// 레인
    /// </summary>
    public static long GetRowNumber( long position )
    {
        // Positions 1 to 3 give 1, 4 to 6 give 2, and anything higher gives 3.
        if ( position <= 3 )
            return 1;
        else if ( position <= 6 )
            return 2;
        else
            return 3;
    }
    /// <summary>
    /// 위치의 컬럼번호(1-3)
    /// </summary>
    public static long GetColumnNumber( long position )
    {
        // 행은 가운데로 맞춰준다.
        if ( position % 3 == 1 )
            return 3;
        else if ( position % 3 == 2 )
            return 2;
        else
            return 1;
    }

    public bool SetMapInfoRed( long xIndex, long yIndex, long CMDID )
    {
        // Claims the cell only when it is in range and not RED, so a YELLOW cell can be taken but
        // an occupied one is never overwritten.
        if ( IsEmpty2( xIndex, yIndex ) )
        {
            m_CellData[xIndex, yIndex].type = CELLTYPE.RED;
            m_CellData[xIndex, yIndex].CMDID = CMDID;
            return true;
        }
        return false;
    }

    public void SetMapInfoYellow( long xIndex, long yIndex )
    {
        // Marking leaves CMDID untouched and is skipped for RED cells.
        if ( IsEmpty2( xIndex, yIndex ) )
        {
            m_CellData[xIndex, yIndex].type = CELLTYPE.YELLOW;
        }
    }

    private bool SetMapInfoRed( int position, long CMDID )
    {
        if ( CSUtils.IsDebug() ) UnityEngine.Debug.LogError( "SetMapInfoRed  ." + position + " CMDID  " + CMDID );
        int xIndex;
        int yIndex;
        CSBattleData.GetMapIndex( position, out xIndex, out yIndex );

        // This overload claims only BLUE cells, so YELLOW ones are refused here, and it does no
        // bounds check of its own.
        if ( m_CellData[xIndex, yIndex].type == CELLTYPE.BLUE )
        {
            m_CellData[xIndex, yIndex].type = CELLTYPE.RED;
            m_CellData[xIndex, yIndex].CMDID = CMDID;
            return true;
        }
        return false;
    }

    public long GetMapCMDID( int row, int column )
    {
        // Non-RED cells report 0 instead of any stale CMDID.
        if ( m_CellData[row, column].type == CELLTYPE.RED )
        {
            return m_CellData[row, column].CMDID;
        }
        if ( CSUtils.IsDebug() ) UnityEngine.Debug.Log( "GetMapCMDID  ." + m_CellData[row, column].type );
        return 0;
    }

    public static long GetColumnLineNumber( long position )
    {
        // 행은 가운데로 맞춰준다.
        if ( position % 3 == 1 )
            return 3;
        else if ( position % 3 == 2 )
            return 2;
        else
            return 1;
    }

    //i - row,j - column
    public bool IsBlueCell( long i, long j )
    {
        if ( i >= MAX_CELL_W || j >= MAX_CELL_H )
        {
            return false;
        }
        // YELLOW and RED cells both report false here.
        if ( m_CellData[i, j].type == CELLTYPE.BLUE )
        {
            return true;
        }
        return false;
    }

}
