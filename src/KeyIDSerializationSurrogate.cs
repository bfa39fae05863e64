/*
 * Saves key IDs by Guid and resolves them through KeyDatabase when loading.
 */
using CatQuest.Data;

public class KeyIDSerializationSurrogate: BaseSerializationSurrogate<KeyDatabase, KeyID>{

    public KeyIDSerializationSurrogate(){

    }

    protected override KeyDatabase Instance {
        get { return KeyDatabase.Instance; }
    }
}
