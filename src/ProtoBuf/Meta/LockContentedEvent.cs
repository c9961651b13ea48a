/*
 * Handler signature for lock contention events, carrying their event arguments.
 */
namespace ProtoBuf.Meta
{
	public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);
}
