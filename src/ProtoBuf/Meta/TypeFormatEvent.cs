/*
 * Handler signature for type formatting events, carrying their event arguments.
 */
namespace ProtoBuf.Meta
{
	public delegate void TypeFormatEventHandler(object sender, TypeFormatEventArgs args);
}
