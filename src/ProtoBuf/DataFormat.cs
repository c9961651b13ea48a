/*
 * Wire encoding choices for serialized values; Default is zero, so it applies when nothing is set.
 */
namespace ProtoBuf
{
	public enum DataFormat
	{
		Default,
		ZigZag,
		TwosComplement,
		FixedSize,
		Group
	}
}
