/*
 * Partitions a map centered on the origin into square cells, each holding a list of units. Create
 * must run first: it builds the single static grid that every other static member reads, and a
 * later call replaces it. A position maps to a cell index by offsetting from the minimum corner,
 * dividing by the cell width and clamping, so points outside the map land in edge cells. Each
 * query clears a caller-supplied list, then fills it with a cell and its neighbours, the cells
 * between two points, or a rectangle of cells.
 */
using System;
using System.Collections.Generic;

namespace d2 {

//--------------------------------------------------------------------------------------------------
// d2.Cell
public class Cell {

    /// <summary>
    /// Side length of each square cell in map units, used for both axes.
    /// </summary>
    public const int _width = 200;

    public int _x;
    public int _y;
    public List<Unit> _units = new List<Unit>(); // Cell이 유닛을 들고 있어야만 한다.

    public Cell(int x, int y) {
        _x = x;
        _y = y;
    }

    // every frame
    public void Add(Unit unit) {
        _units.Add(unit);
    }

    // every frame
    public void Remove(Unit unit) {
        // List.Remove drops only the first matching entry and leaves the list unchanged if the
        // unit is absent; Add accepts duplicates.
        _units.Remove(unit);
    }

    public void Clear() {
        _units.Clear();
    }
}

//--------------------------------------------------------------------------------------------------
// d2.Grid
public class Grid 
{
    int _minX;
    int _minY;
    int _maxX;
    int _maxY;
    int _width;
    int _height;
    int _arrX;
    int _arrY;
    Cell[,] _cells;

    /// <summary>
    /// All static members dereference this, so each one requires Create to have run.
    /// </summary>
    static Grid _inst = null;

    public static void Create(int minX, int minY)
    {
        // 맵의 width, height는 미리 안다. 
        _inst = new Grid();
        _inst._minX = minX;
        _inst._minY = minY;
        // Max mirrors min, e.g. minX = -1000 gives maxX = 1000, width 2000 and 2000 / 200 = 10
        // columns; integer division drops any remainder smaller than a cell.
        _inst._maxX = _inst._minX * -1;
        _inst._maxY = _inst._minY * -1;
        _inst._width = _inst._maxX - _inst._minX;
        _inst._height = _inst._maxY - _inst._minY;
        _inst._arrX = _inst._width / Cell._width;
        _inst._arrY = _inst._height / Cell._width;
        _inst._cells = new Cell[_inst._arrX, _inst._arrY];
        for (int x = 0; x < _inst._arrX; x++) {
            for (int y = 0; y < _inst._arrY; y++) {
                _inst._cells[x, y] = new Cell(x, y);
            }
        }
    }

    public static void Clear() {
        for (int x = 0; x < _inst._arrX; x++) {
            for (int y = 0; y < _inst._arrY; y++) {
                _inst._cells[x, y].Clear();
            }
        }
    }

    public static Cell GetCell(Vector pos) {
        int x, y;
        GetCellIdx(pos, out x, out y);
        return _inst._cells[x, y];
    }

    /// <summary>
    /// The position's own cell comes first, followed by its neighbours.
    /// </summary>
    public static void GetCellList(Vector pos, List<Cell> ret) {
        ret.Clear();
        int x, y;
        GetCellIdx(pos, out x, out y);
        ret.Add(_inst._cells[x, y]);
        GetCellList(x, y, ret);
    }

    public static void GetCellList(Cell cell, List<Cell> ret) {
        ret.Clear();
        ret.Add(cell);
        GetCellList(cell._x, cell._y, ret);
    }

    /// <summary>
    /// Adds up to eight neighbours around (x, y), skipping off-grid indices and the centre; a
    /// corner cell yields three.
    /// </summary>
    private static void GetCellList(int x, int y, List<Cell> ret) {
        for (int ix = x - 1; ix <= x + 1; ix++) {
            if (ix < 0 || ix >= _inst._arrX) {
                continue;
            }
            for (int iy = y - 1; iy <= y + 1; iy++) {
                if (iy < 0 || iy >= _inst._arrY || (ix == x && iy == y)) {
                    continue;
                }
                ret.Add(_inst._cells[ix, iy]);
            }
        }
    }

    /// <summary>
    /// Fills the rectangle spanned by the start and end cells, walked from the start toward the
    /// end, with the axis of larger index difference as the outer loop and y on ties. E.g. start
    /// (2, 5) and end (4, 3) give dx = 2, dy = -2, so y runs 5, 4, 3 with x 2 to 4 inside, 9 cells.
    /// </summary>
    public static void GetCellList(Vector start, Vector end, List<Cell> ret) {
        ret.Clear();
        int sx, sy, ex, ey;
        GetCellIdx(start, out sx, out sy);
        GetCellIdx(end, out ex, out ey);
        int dx = ex - sx;
        int dy = ey - sy;  
        int xAbs = Math.Abs(dx);
        int yAbs = Math.Abs(dy);

        // x+ , y+ (G)
        if (dx >= 0 && dy >= 0) {
            if (xAbs > yAbs) {
                for (int x = sx; x <= ex; x++) {
                    for (int y = sy; y <= ey; y++) {
                        ret.Add(_inst._cells[x, y]);
                    }
                }
            }
            else {
                for (int y = sy; y <= ey; y++) {
                    for (int x = sx; x <= ex; x++) {
                        ret.Add(_inst._cells[x, y]);
                    }
                }
            }
        }  // x-, y+  (J)
        else if ( dx < 0 && dy >= 0) {
            if (xAbs > yAbs) {
                for (int x = sx; x >= ex; x--) {
                    for (int y = sy; y <= ey; y++) {
                        ret.Add(_inst._cells[x, y]);
                    }
                }
            }
            else {
                for (int y = sy; y <= ey; y++) {
                    for (int x = sx; x >= ex; x--) {
                        ret.Add(_inst._cells[x, y]);
                    }
                }
            }
        } // x+, y- (I)
        else if (dx >= 0 && dy < 0) {
            if (xAbs > yAbs) {
                for (int x = sx; x <= ex; x++) {
                    for (int y = sy; y >= ey; y--) {
                        ret.Add(_inst._cells[x, y]);
                    }
                }
            }
            else {
                for (int y = sy; y >= ey; y--) {
                    for (int x = sx; x <= ex; x++) {
                        ret.Add(_inst._cells[x, y]);
                    }
                }
            }
        } // x-, y-
        else {
            if (xAbs > yAbs) {
                for (int x = sx; x >= ex; x--) {
                    for (int y = sy; y >= ey; y--) {
                        ret.Add(_inst._cells[x, y]);
                    }
                }
            }
            else {
                for (int y = sy; y >= ey; y--) {
                    for (int x = sx; x >= ex; x--) {
                        ret.Add(_inst._cells[x, y]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Min must be at or below max on both axes; otherwise a loop runs zero times and the list
    /// stays empty.
    /// </summary>
    public static void GetCellRectList(Vector min, Vector max, List<Cell> ret) {
        ret.Clear();
        int minX, minY, maxX, maxY;
        GetCellIdx(min, out minX, out minY);
        GetCellIdx(max, out maxX, out maxY);
        for (int x = minX; x <= maxX; x++) {
            for (int y = minY; y <= maxY; y++) {
                ret.Add(_inst._cells[x, y]);
            }
        }
    }

    public static int MinX {
        get { return _inst._minX; }
    }

    public static int MaxX {
        get { return _inst._maxX; }
    }

    public static int MinY {
        get { return _inst._minY; }
    }

    public static int MaxY {
        get { return _inst._maxY; }
    }

    private static void GetCellIdx(Vector vec, out int x, out int y) {
        // With minX = -1000: x = -1000 gives 0, x = 999 gives 1999 / 200 = 9, and x = 1500 gives
        // 12, clamped to 9.
        x = Math.Clamp((vec._x - _inst._minX) / Cell._width, 0, _inst._arrX - 1);
        y = Math.Clamp((vec._y  - _inst._minY) / Cell._width, 0, _inst._arrY - 1);
    }
}

} // namespace d2 {
