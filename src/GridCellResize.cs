/*
 * Sizes a GridLayoutGroup to fill its RectTransform with a fixed number of columns and rows. Each
 * cell keeps the cellDesiredX to cellDesiredY ratio, and the leftover space becomes the spacing.
 * It runs whenever the object is enabled, and from the inspector button.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

[RequireComponent (typeof (GridLayoutGroup))]
public class GridCellResize : MonoBehaviour
{
    public float cellDesiredX;
    public float cellDesiredY;
    public float spacingX;
    public float spacingY;
    public int columns = 4; 
    public int rows = 3;

    void OnEnable() { Resize(); }

    [Button]
    public void Resize()
    {
        GridLayoutGroup grid = GetComponent<GridLayoutGroup>();
        RectTransform gridBounds = GetComponent<RectTransform>();
        // Example: width 1000, 4 columns, desired 200 and spacing 20 give a factor of 1000/860 and
        // x ≈ 232.6. Height 600, 3 rows, desired 200 and spacing 20 give y = 187.5. With a ratio
        // of 1, x shrinks to 187.5, so spacing becomes (1000 - 750) / 3 ≈ 83.3 and (600 - 562.5) /
        // 2 = 18.75.
        float startingCellSizeX = gridBounds.rect.width / (columns * cellDesiredX + (columns - 1) * spacingX);
        float startingCellSizeY = gridBounds.rect.height / (rows * cellDesiredY + (rows - 1) * spacingY);;

        Vector2 cellDimensions = new Vector2(startingCellSizeX * cellDesiredX, startingCellSizeY * cellDesiredY);

        float desiredRatio = cellDesiredX / cellDesiredY;
        float currentRatio = cellDimensions.x / cellDimensions.y;

        if(desiredRatio > currentRatio)
        {
            cellDimensions.y = cellDimensions.x / desiredRatio;
        }
        else
        {
            cellDimensions.x = cellDimensions.y * desiredRatio;
        }

        float actualSpaceX = gridBounds.rect.width - cellDimensions.x * columns;
        float actualSpaceY = gridBounds.rect.height - cellDimensions.y * rows;

        grid.cellSize = cellDimensions;
        grid.spacing = new Vector2(actualSpaceX / (columns - 1), actualSpaceY / (rows - 1));
    }
}
