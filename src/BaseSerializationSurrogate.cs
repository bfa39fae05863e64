/*
 * Serializes a database entry as nothing but its Guid string. On load it returns the entry that
 * the subclass's Instance database gives for that Guid, so each subclass only has to name its
 * database.
 */
using System.Runtime.Serialization;
using CatQuest.Data;

public abstract class BaseSerializationSurrogate<Database, DatabaseEntry>: ISerializationSurrogate where Database: BaseDatabase<Database, DatabaseEntry> where DatabaseEntry: BaseDatabaseEntry{

    protected abstract Database Instance {
        get;
    }

    protected BaseSerializationSurrogate(){

    }

    public void GetObjectData(object obj, SerializationInfo info, StreamingContext context) {
        var entry = (DatabaseEntry) obj;
        info.AddValue("Guid", entry.Guid);
    }
        
    public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector) {
        string guid = (string) info.GetValue("Guid", typeof(string));
        // The incoming obj is discarded, and the formatter uses the returned lookup result
        // instead.
        obj = Instance.GetEntry(guid);
        return obj;
    }
}
