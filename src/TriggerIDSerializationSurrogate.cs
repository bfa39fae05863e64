/*
 * Supplies the trigger database singleton to the base serialization surrogate.
 */
using CatQuest.Data;

public class TriggerIDSerializationSurrogate : BaseSerializationSurrogate<TriggerDatabase, TriggerID>
{
	public TriggerIDSerializationSurrogate() : base() { }

	protected override TriggerDatabase Instance
	{
		get
		{
			return TriggerDatabase.Instance;
		}
	}
}
