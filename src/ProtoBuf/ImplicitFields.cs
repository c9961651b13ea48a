/*
 * Choices for which members are serialized without explicit marking; None is zero and the default.
 */
namespace ProtoBuf
{
	public enum ImplicitFields
	{
		None,
		AllPublic,
		AllFields
	}
}
