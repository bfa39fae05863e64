/*
 * Builds a WorldGrid from a preset, registers the listed elements once, and each frame gives the
 * grid the player position and then every element's position before drawing its debug view. A
 * feature system for the shared contexts is created and initialized in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class WorldGridTest : MonoBehaviour
{
    [InlineEditor(Expanded = true)]
    public CatQuest.Data.WorldGridPreset preset;
    public Transform playerTransform;
    public List<WorldGridTestElement> elements;
    
    WorldGrid grid;
    WorldGridTestSystem system;


    private void Awake()
    {
        // Settings are copied out of the preset only here, so editing the preset at runtime does
        // not change this grid.
        grid = new WorldGrid(
            new WorldGridSettings
        {
            rows = preset.rows,
            columns = preset.columns,
            cellWidth = preset.cellWidth,
            cellHeight = preset.cellHeight,
            center = preset.center,
            offset = preset.offset
        });

        foreach (var element in elements)
        {
            grid.AddElement(element);
        }

        system = new WorldGridTestSystem(Contexts.sharedInstance);
        system.Initialize();
    }

    private void Update()
    {
        grid.UpdatePlayerPosition(playerTransform.position);

        foreach (var element in elements)
        {
            grid.UpdateElementPosition(element);
        }

        grid.DrawDebugGrid();
    }

    public class WorldGridTestSystem : Feature
    {
        public WorldGridTestSystem(Contexts contexts) : base() { }

    }
}
