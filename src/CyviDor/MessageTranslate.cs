/*
 * Wraps protobuf-net serialization behind a non-generic base so messages of different types can be
 * handled through one IMessage reference. The base encode and decode return null, while Message<T>
 * overrides both to convert between a byte array and an instance of T.
 */
using UnityEngine;
using System.IO;
using ProtoBuf;

namespace CyviDor
{
	public class IMessage
	{
		public IMessage()
		{
		}

		public virtual byte[] OnEncode(IExtensible msg)
		{
			return null;
		}

		public virtual IExtensible OnDecode(byte[] pkg)
		{
			return null;
		}

		public virtual void OnMessage(IExtension msg)
		{

		}
	}

	public class Message<T> : IMessage where T : IExtensible , new()
	{
		public Message()
		{
		}

		public override IExtensible OnDecode(byte[] pkg)
		{
			using (MemoryStream stream = new MemoryStream(pkg))
			{
				IExtensible message = (IExtensible)Serializer.Deserialize<T>(stream);
				return message;
			}
		}

		public override byte[] OnEncode(IExtensible msg)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				// The cast to T throws if msg is some other message type.
				Serializer.Serialize<T>(stream, (T)msg);
				stream.Position = 0;
				return stream.ToArray();
			}
		}
	}
}
