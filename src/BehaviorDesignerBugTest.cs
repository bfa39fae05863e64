/*
 * Awake makes five instantiated, initialised copies of the external behaviour. Each Assign press
 * disables the tree, swaps in the next copy, re-enables it and then sets TestVar to 1.
 */
using BehaviorDesigner.Runtime;
using Sirenix.OdinInspector;
using UnityEngine;

public class BehaviorDesignerBugTest : MonoBehaviour
{
	public BehaviorTree behaviorTree;
	public ExternalBehavior externalBehaviorTree;
	[ReadOnly, SerializeField]
	ExternalBehavior[] externalPool;
	int index;

	public void Awake()
	{
		externalPool = new ExternalBehavior[5];
		for (int i = 0; i < externalPool.Length; i++)
		{
			externalPool[i] = Instantiate(externalBehaviorTree);
			externalPool[i].Init();
		}
	}

	public void OnGUI()
	{
        if (GUILayout.Button("Assign"))
        {
			behaviorTree.DisableBehavior();

			behaviorTree.ExternalBehavior = externalPool[index];

			behaviorTree.EnableBehavior();

			behaviorTree.SetVariableValue("TestVar", 1);

			// Wraps after the fifth copy, so successive presses use copies 0, 1, 2, 3, 4, 0.
			index = (index + 1) % externalPool.Length;
        }
	}
}
