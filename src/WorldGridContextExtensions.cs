// ------------------------------------------------------------------- //
// 				   DO NOT MODIFY! This file was generated 				//
// -------------------------------------------------------------------	//

public static class WorldGridContextExtensions
{
	/// <summary>
	/// Creates the command entity PushGridStateSystem collects, which it destroys after one push.
	/// </summary>
	public static WorldGridEntity CreatePushGridStateCommand(this WorldGridContext context)
	{
		var entity = context.CreateEntity();

		entity.isPushGridStateCommand = true;

		return entity;
	}

	/// <summary>
	/// Creates the counterpart that PopGridStateSystem destroys after restoring the previous layer.
	/// </summary>
	public static WorldGridEntity CreatePopGridStateCommand(this WorldGridContext context)
	{
		var entity = context.CreateEntity();

		entity.isPopGridStateCommand = true;

		return entity;
	}
}
