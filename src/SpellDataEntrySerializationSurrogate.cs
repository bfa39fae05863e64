/*
 * Supplies the spell database singleton to the base serialization surrogate.
 */
using CatQuest.Data;

public class SpellDataEntrySerializationSurrogate : BaseSerializationSurrogate<SpellDatabase, SpellData>
{
	public SpellDataEntrySerializationSurrogate() : base() { }

	protected override SpellDatabase Instance
	{
		get
		{
			return SpellDatabase.Instance;
		}
	}
}
