/*
 * Serializable grid layout settings: center and offset, column and row counts, cell size, and
 * minimum and maximum column and row bounds for active cells.
 */
using UnityEngine;

namespace CatQuest.Data
{
    [System.Serializable, CreateAssetMenu(menuName = "CatQuest/Data/WorldGrid/Preset", fileName = C.ASSETS_DIR + "CQ2/Data/WorldGrid/Presets/NewPreset")]
    public class WorldGridPreset : ScriptableObject
    {
		public Vector3 center;
		public int columns;
		public int rows;
		public float cellWidth;
		public float cellHeight;
		public Vector3 offset;
		public int activeCellColumnMin;
		public int activeCellColumnMax;
		public int activeCellRowMin;
		public int activeCellRowMax;
	}
}
