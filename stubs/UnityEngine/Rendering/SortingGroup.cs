// Stand-in for UnityEngine.Rendering.SortingGroup (Unity engine): keeps its sorting values.
namespace UnityEngine.Rendering
{
    public sealed class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
    }
}
