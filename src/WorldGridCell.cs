/*
 * A cell keeps a list of elements and an active flag, and tells each element when the cell turns
 * active or inactive or is reset. Callers mark cells to activate or deactivate during a pass and
 * then call Resolve, which applies the net change: a cell marked both ways stays as it is, so a
 * cell that remains in range is not toggled. Adding an element sets its back-reference and tells
 * it the cell's current state at once.
 */
using System.Collections.Generic;

public struct IWorldGridCellElementData
{
	public int QuadCollectionIndex;
}

public interface IWorldGridCellElement
{
	WorldGridCell cell { get; set; }

	UnityEngine.Vector3 GetPosition();

	void OnGridCellReset();

	void OnGridCellBecameActive();

	void OnGridCellBecameInactive();
}

public class WorldGridCell
{
	public WorldGridCell(WorldGridCellCoord coords)
	{
		this.coords = coords;
	}

	public bool isActive { get; private set; }

	bool toBeActivated;

	bool toBeDeactivated;

	List<IWorldGridCellElement> _elements = new List<IWorldGridCellElement>();

	public List<IWorldGridCellElement> elements
	{
		get
		{
			return _elements;
		}
	}

	public WorldGridCellCoord coords { get; private set; }

	void Activate()
	{
		// The guard keeps elements from being notified twice for one activation.
		if(isActive == false)
		{
			isActive = true;

			for (int i = 0, count = _elements.Count; i < count; i++)
			{
				_elements[i].OnGridCellBecameActive();
			}
		}
	}

	void Deactivate()
	{
		if (isActive)
		{
			isActive = false;

			for (int i = 0, count = _elements.Count; i < count; i++)
			{
				_elements[i].OnGridCellBecameInactive();
			}
		}
	}

	public void AddElement(IWorldGridCellElement element)
	{
		element.cell = this;

		_elements.Add(element);

		if(isActive)
		{
			element.OnGridCellBecameActive();
		}
		else
		{
			element.OnGridCellBecameInactive();
		}
	}

	public void RemoveElement(IWorldGridCellElement element)
	{
		_elements.Remove(element);

		element.cell = null;
	}

	public void RemoveElements()
	{
		for (int i = 0, count = _elements.Count; i < count; i++)
		{
			_elements[i].cell = null;
		}

		_elements.Clear();
	}

	public void MarkActivate()
	{
		toBeActivated = true;
	}

	public void MarkDeactivate()
	{
		toBeDeactivated = true;
	}

	public void Resolve()
	{
		if (toBeActivated && toBeDeactivated)
		{
			toBeActivated = false;
			toBeDeactivated = false;
			return;
		}

		if (toBeDeactivated)
		{
			Deactivate();

			toBeDeactivated = false;
		}

		if (toBeActivated)
		{
			Activate();

			toBeActivated = false;
		}
	}

	public void Reset()
	{
		for (int i = 0, count = _elements.Count; i < count; i++)
		{
			_elements[i].OnGridCellReset();
		}

		// Elements hear about the reset while they still reference this cell.
		RemoveElements();

		toBeActivated = false;
		toBeDeactivated = false;

		isActive = false;
	}
}
