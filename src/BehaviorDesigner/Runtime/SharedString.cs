/*
 * Behavior Designer shared variable holding a string; a string converts to it implicitly.
 */
using System;
namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedString : SharedVariable<string>
	{
		public static implicit operator SharedString(string value) { return new SharedString { mValue = value }; }
	}
}
