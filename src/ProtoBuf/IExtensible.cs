/*
 * Exposes a message's extension object; the flag asks for one to be created when it is missing.
 */
using ProtoBuf.Meta;

namespace ProtoBuf
{
	public interface IExtensible
	{
		IExtension GetExtensionObject(bool createIfMissing);
	}
}
