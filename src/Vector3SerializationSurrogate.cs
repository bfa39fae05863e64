/*
 * Lets serialization handle UnityEngine.Vector3 by writing its x, y and z floats under those names
 * and reading them back.
 */
using UnityEngine;
using System.Runtime.Serialization;

public class Vector3SerializationSurrogate : ISerializationSurrogate
{
	public Vector3SerializationSurrogate() : base() {}

	// Method called to serialize a Vector3 object
	public void GetObjectData(System.Object obj,
					   SerializationInfo info, StreamingContext context)
	{

		Vector3 vx3 = (Vector3)obj;
		info.AddValue("x", vx3.x);
		info.AddValue("y", vx3.y);
		info.AddValue("z", vx3.z);
	}

	// Method called to deserialize a Vector3 object
	public System.Object SetObjectData(System.Object obj,
		SerializationInfo info, StreamingContext context,
		ISurrogateSelector selector)
	{

		// Vector3 is a struct, so unboxing makes a copy; the filled copy must be returned because
		// changes never reach the boxed object passed in.
		Vector3 vx3 = (Vector3)obj;
		vx3.x = (float)info.GetValue("x", typeof(float));
		vx3.y = (float)info.GetValue("y", typeof(float));
		vx3.z = (float)info.GetValue("z", typeof(float));
		obj = vx3;
		return obj;
	}
}
