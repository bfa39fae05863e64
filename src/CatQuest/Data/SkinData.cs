/*
 * Abstract base for skin assets; the collectible exp and gold skins derive from it.
 */
namespace CatQuest.Data {
        using UnityEngine;

        public abstract class SkinData : ScriptableObject {}
}
