/*
 * Serializable row and column pair that indexes grid cells, with row 0 at the top.
 */
using UnityEngine;
using System;

[Serializable]
public struct GridPosition
{
    public int Row;
    public int Column;
    public GridPosition(int row, int column) 
    {
        Row = row;
        Column = column;
    }
}
