// Stands in for Graphy (Tayx.Graphy): the GraphyManager component (a frame-rate and memory
// monitor overlay) with the two enums that src/Tayx/Graphy/UI names. src names none of their
// values.
using UnityEngine;

namespace Tayx.Graphy
{
    public class GraphyManager : MonoBehaviour
    {
        public enum ModuleState
        {
        }

        public enum ModulePosition
        {
        }
    }
}
