/*
 * Initialize builds the grid from the config's mobile preset and stores it on the worldGrid
 * context, together with layer 0 and a wrapper pool built with 64, so it must run before Execute.
 * Each Execute sets the grid's player position and then re-files every grid element's wrapper by
 * its current position.
 */
using UnityEngine;
using CatQuest.Data;
using Com.LuisPedroFonseca.ProCamera2D;
using Entitas;

public class CQ1GridSystem : IInitializeSystem, IExecuteSystem {

	Contexts contexts;

	WorldGrid grid;

	IGroup<GameEntity> gridElements;

	/// <summary>
	/// Plane through (1,0,0), (0,1,0) and the origin, which is z = 0, where the grid reads x and y.
	/// </summary>
	Plane worldPlane = new Plane(Vector3.right, Vector3.up, Vector3.zero);

	public CQ1GridSystem(Contexts contexts)
	{
		this.contexts = contexts;
	}

	public void Initialize()
	{
		var settings = contexts.config.gameConfig.value.worldGridPresets.mobileWorldGridPreset;

		grid = new WorldGrid(new WorldGridSettings {
			rows = settings.rows,
			columns = settings.columns,
			cellWidth = settings.cellWidth,
			cellHeight = settings.cellHeight,
			center = settings.center,
			offset = settings.offset
		});

		contexts.worldGrid.SetCQ1Grid(grid);

		contexts.worldGrid.SetGridLayer(0);

		contexts.worldGrid.SetCQ1GameEntityWrapperPool(new GameEntityWrapperPool(64));

		gridElements = contexts.game.GetGroup(GameMatcher.GridElement);
	}

	public void Execute()
	{
		// With an active position present, the ray through the viewport centre is intersected with
		// that plane; otherwise the camera targets' midpoint is used.
		if(contexts.worldGrid.hasWorldGridActivePosition)
		{
			var ray = ProCamera2D.Instance.GameCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f));
			worldPlane.Raycast(ray, out var enter);
			grid.UpdatePlayerPosition(ray.GetPoint(enter));
		}
		else
		{
			grid.UpdatePlayerPosition(ProCamera2D.Instance.TargetsMidPoint);
		}

		foreach(GameEntity entity in gridElements)
		{
			var elementWrapper = contexts.worldGrid.cQ1GameEntityWrapperPool.value.GetWrapper(entity);

			grid.UpdateElementPosition(elementWrapper);
		}
	}
}
