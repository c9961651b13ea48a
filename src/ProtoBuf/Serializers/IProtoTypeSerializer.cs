/*
 * Extends a type serializer to report and run lifecycle callbacks, and to create instances while
 * reading when able.
 */
namespace ProtoBuf.Serializers
{
	internal interface IProtoTypeSerializer : IProtoSerializer
	{
		bool HasCallbacks(Meta.TypeModel.CallbackType callbackType);

		bool CanCreateInstance();

		object CreateInstance(ProtoReader source);

		void Callback(object value, Meta.TypeModel.CallbackType callbackType, SerializationContext context);
	}
}
