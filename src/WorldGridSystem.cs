/*
 * Splits the XY plane into a rows by columns grid and keeps the cells around a player position
 * active. When UpdatePlayerPosition finds a new player cell, or a Reset came first, all currently
 * active cells are marked off and the new set is marked on. The new set is the player's cell plus
 * its in-bounds neighbours. Resolving every marked cell afterwards leaves cells in both sets
 * untouched. Elements enter a cell by position through AddElement and move between cells through
 * UpdateElementPosition.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class WorldGridSettings
{
	public int rows;
	public int columns;
	public float cellWidth;
	public float cellHeight;
	public Vector3 center;
	public Vector3 offset;
}

public struct WorldGridCellCoord
{
	public int r, c;

	public static WorldGridCellCoord origin
	{
		get
		{
			return new WorldGridCellCoord() { r = 0, c = 0 };
		}
	}

	public static WorldGridCellCoord operator +(WorldGridCellCoord a, WorldGridCellCoord b)
	{
		return new WorldGridCellCoord() { r = a.r + b.r, c = a.c + b.c };
	}

	public static bool Equals(WorldGridCellCoord a, WorldGridCellCoord b)
	{
		return a.r == b.r && a.c == b.c;
	}
}

public class WorldGrid
{
	WorldGridCell[] cells;

	/// <summary>
	/// Room for the player's cell plus the 11 neighbour offsets below.
	/// </summary>
	const int MAX_ACTIVE_CELLS = 12;

	int adjacentCellCount = 0;

	WorldGridCell[] adjacentCells = new WorldGridCell[MAX_ACTIVE_CELLS];

	int activeCellCount = 0;

	WorldGridCell[] activeCells = new WorldGridCell[MAX_ACTIVE_CELLS];

	int cellChangeCount = 0;

	WorldGridCell[] cellChangeBuffer = new WorldGridCell[MAX_ACTIVE_CELLS * 2];

	WorldGridCellCoord lastCoord = WorldGridCellCoord.origin;

	/// <summary>
	/// Rows -1 to 2 and columns -1 to 1, without (0,0), forming a 4 by 3 block. Rows grow with y,
	/// so the block reaches two rows above the player and one below.
	/// </summary>
	WorldGridCellCoord[] adjacents = new WorldGridCellCoord[]
	{
		new WorldGridCellCoord() { r=-1, c = -1 },
		new WorldGridCellCoord() { r=-1, c = 0 },
		new WorldGridCellCoord() { r=-1, c = 1 },
		new WorldGridCellCoord() { r=0, c = -1 },
		new WorldGridCellCoord() { r=0, c = 1 },
		new WorldGridCellCoord() { r=1, c = -1 },
		new WorldGridCellCoord() { r=1, c = 0 },
		new WorldGridCellCoord() { r=1, c = 1 },
		new WorldGridCellCoord() { r=2, c = -1 },
		new WorldGridCellCoord() { r=2, c = 0 },
		new WorldGridCellCoord() { r=2, c = 1 },
	};

	public WorldGrid(WorldGridSettings settings) : this(
		settings.rows,
		settings.columns,
		settings.cellWidth,
		settings.cellHeight,
		settings.center,
		settings.offset)
	{
	}

	public WorldGrid(int rows, int columns, float cellWidth, float cellHeight, Vector3 center, Vector3 offset)
	{
		this.rows = rows;
		this.columns = columns;

		// worldWidth uses columns and worldHeight uses rows; cells themselves are laid out with
		// columns along x.
		worldWidth = columns * cellWidth;
		worldHeight = rows * cellHeight;

		this.cellHeight = cellHeight;
		this.cellWidth = cellWidth;

		cells = new WorldGridCell[rows * columns];

		this.center = center;
		this.offset = offset;

		for (int i = 0; i < cells.Length; i++)
		{
			cells[i] = new WorldGridCell(CoordFromIndex(i));
		}
	}

	public int rows { get; private set; }

	public int columns { get; private set; }

	public float worldWidth { get; private set; }

	public float worldHeight { get; private set; }

	public float cellWidth { get; private set; }

	public float cellHeight { get; private set; }

	public void Reset()
	{
		// Each cell notifies its elements and drops them, so elements have no cell until added
		// again.
		for (int i = 0; i < cells.Length; i++)
		{
			cells[i].Reset();
		}

		// The count is cleared and the next update rebuilds the active set, even in the same cell.
		activeCellCount = 0;
		rebuildPending = true;
	}

	bool rebuildPending = false;

	public WorldGridCell GetCellAt(WorldGridCellCoord coord)
	{
		return GetCellAt(coord.r, coord.c);
	}

	/// <summary>
	/// The row and column must be in range; for example, column equal to columns addresses the
	/// first cell of the next row.
	/// </summary>
	public WorldGridCell GetCellAt(int row, int column)
	{
		return cells[ToIndex(row, column)];
	}

	public WorldGridCell GetCellAt(int index)
	{
		return cells[index];
	}

	Vector3 center, offset;

	public void UpdatePlayerPosition(Vector3 pos)
	{
		var c = FromPosition(pos);

		// Example: moving from (3,3) to (3,4) marks 12 old cells off and 12 new cells on. The 8
		// shared cells carry both marks and stay unchanged, while 4 cells turn off and 4 turn on.
		if (rebuildPending || !WorldGridCellCoord.Equals(c, lastCoord))
		{
			rebuildPending = false;
			cellChangeCount = 0;

			for (int i = 0; i < activeCellCount; i++)
			{
				activeCells[i].MarkDeactivate();

				cellChangeBuffer[cellChangeCount++] = activeCells[i];
			}

			UpdateActiveCells(c);

			for (int i = 0; i < activeCellCount; i++)
			{
				activeCells[i].MarkActivate();

				cellChangeBuffer[cellChangeCount++] = activeCells[i];
			}

			// All marks must be set before any Resolve so shared cells cancel out. A cell listed
			// twice clears its marks on the first Resolve and finds none on the second.
			for (int i = 0; i < cellChangeCount; i++)
			{
				cellChangeBuffer[i].Resolve();
			}
		}

		lastCoord = c;
	}

	/// <summary>
	/// The element must already be in a cell, and its position must map inside the grid.
	/// </summary>
	public void UpdateElementPosition(IWorldGridCellElement element)
	{
		var coord = FromPosition(element.GetPosition());
		var cell = GetCellAt(coord.r, coord.c);

		var elementCell = element.cell;
		if (cell != elementCell)
		{
			elementCell.RemoveElement(element);
			cell.AddElement(element);

			// These run after the state notification AddElement already sent, and add a call only
			// when the old and new cells differ in activity.
			if (!elementCell.isActive && cell.isActive)
			{
				element.OnGridCellBecameActive();
			}

			if (elementCell.isActive && !cell.isActive)
			{
				element.OnGridCellBecameInactive();
			}
		}
	}

	public void AddElement(IWorldGridCellElement element)
	{
		var coord = FromPosition(element.GetPosition());
		var cell = GetCellAt(coord.r, coord.c);

		cell.AddElement(element);
	}

	void UpdateAdjacentCells(WorldGridCellCoord coord)
	{
		adjacentCellCount = 0;
		for (int i = 0; i < adjacents.Length; i++)
		{
			var t = coord + adjacents[i];

			// Out-of-grid offsets are dropped, so near an edge fewer than 11 neighbours are
			// collected.
			bool clamped = t.c >= 0 && t.c < columns && t.r >= 0 && t.r < rows;
			if (clamped)
			{
              adjacentCells[adjacentCellCount++] = GetCellAt(t);
			}
		}
	}

	void UpdateActiveCells(WorldGridCellCoord coord)
	{
		activeCellCount = 0;

		// A player outside the grid still activates any in-bounds neighbours, but not its own
		// cell.
		bool valid = coord.c >= 0 && coord.c < columns && coord.r >= 0 && coord.r < rows;
		if (valid)
		{
			activeCells[activeCellCount++] = GetCellAt(coord);
		}

		UpdateAdjacentCells(coord);

		for (int i = 0; i < adjacentCellCount; i++)
		{
			activeCells[activeCellCount++] = adjacentCells[i];
		}
	}

	WorldGridCellCoord FromPosition(Vector3 position)
	{
		Vector3 offsetPos = position - center - offset;

		// x picks the column and y the row, and z is ignored. Flooring keeps negatives correct:
		// with cellWidth 10, x = -3 gives column -1.
		return new WorldGridCellCoord() { r = Mathf.FloorToInt(offsetPos.y / cellHeight), c = Mathf.FloorToInt(offsetPos.x / cellWidth) };
	}

	int ToIndex(int row, int column)
	{
		// Row-major order, so row 2 and column 1 with 4 columns give index 9; CoordFromIndex
		// reverses this.
		return row * columns + column;
	}

	WorldGridCellCoord CoordFromIndex(int index)
	{
		return new WorldGridCellCoord() { r = index / columns, c = index % columns };
	}

	/// <summary>
	/// Draws white grid lines and green outlines for active cells, placed from offset. Debug lines
	/// last one frame, so this must be called every frame.
	/// </summary>
	public void DrawDebugGrid()
	{
		for (int i = 0; i <= columns; i++)
		{
			float x = i * cellWidth + offset.x;
			float y = offset.y;

			Debug.DrawLine(new Vector3(x, y), new Vector3(x, y + rows * cellHeight), Color.white);
		}

		for (int i = 0; i <= rows; i++)
		{
			float x = offset.x;
			float y = i * cellHeight + offset.y;

			Debug.DrawLine(new Vector3(x, y), new Vector3(x + columns * cellWidth, y), Color.white);
		}

		for (int i = 0; i < cells.Length; i++)
		{
			var cell = cells[i];
			if (cell.isActive)
			{
				float x = cell.coords.c * cellWidth + offset.x;
				float y = cell.coords.r * cellHeight + offset.y;

				Color color = Color.green;

				Debug.DrawLine(new Vector3(x, y), new Vector3(x + cellWidth, y), color);
				Debug.DrawLine(new Vector3(x, y), new Vector3(x, y + cellHeight), color);
				Debug.DrawLine(new Vector3(x + cellWidth, y), new Vector3(x + cellWidth, y + cellHeight), color);
				Debug.DrawLine(new Vector3(x, y + cellHeight), new Vector3(x + cellWidth, y + cellHeight), color);
			}
		}
	}
}
