/*
 * Saves portal IDs by Guid and resolves them through PortalIDDatabase when loading.
 */
using CatQuest.Data;

public class PortalIDSerializationSurrogate: BaseSerializationSurrogate<PortalIDDatabase, PortalID>{

    public PortalIDSerializationSurrogate(){

    }

    protected override PortalIDDatabase Instance {
        get { return PortalIDDatabase.Instance; }
    }
}
