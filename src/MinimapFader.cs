/*
 * Holds inspector-assigned sprite renderers; this class adds no behaviour of its own.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class MinimapFader : MonoBehaviour
{
	[SerializeField] 
	public SpriteRenderer[] spriteRenderers;
}
