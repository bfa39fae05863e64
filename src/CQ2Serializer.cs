using Gardaro.Framework.FileSystem;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using CatQuest.Data;
using System.Runtime.Serialization;


public class CQ2Serializer: ISerializer {
    private BinaryFormatter binaryFormatter;

    public CQ2Serializer(){
        // Every surrogate is registered for this same context, and the one selector serves both
        // Serialize and Deserialize, so saves and loads use the same mappings.
        var context = new StreamingContext(StreamingContextStates.All);
        var surrogate = new SurrogateSelector();
        surrogate.AddSurrogate(typeof(Vector3), context, new Vector3SerializationSurrogate());
        surrogate.AddSurrogate(typeof(TriggerID), context, new TriggerIDSerializationSurrogate());
        surrogate.AddSurrogate(typeof(EquipmentItemData), context, new EquipmentItemDataSerializationSurrogate());
        surrogate.AddSurrogate(typeof(QuestID), context, new QuestIDSerializationSurrogate());
        // SpellData is mapped to the SpellDataEntry surrogate, so spells are stored by Guid like
        // the other database types.
        surrogate.AddSurrogate(typeof(SpellData), context, new SpellDataEntrySerializationSurrogate());
        surrogate.AddSurrogate(typeof(KeyID), context, new KeyIDSerializationSurrogate());
        surrogate.AddSurrogate(typeof(PortalID), context, new PortalIDSerializationSurrogate());

        this.binaryFormatter = new BinaryFormatter {
            SurrogateSelector = surrogate
        };
    }

    public void Serialize(Stream stream, object obj) {
        binaryFormatter.Serialize(stream, obj);
    }

    public T Deserialize<T>(Stream stream) {
        return (T)binaryFormatter.Deserialize(stream);
    }
}
