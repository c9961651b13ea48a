/*
 * Time span units run from Days at zero to Ticks at five; MinMax jumps to fifteen.
 */
namespace ProtoBuf
{
	internal enum TimeSpanScale
	{
		Days,
		Hours,
		Minutes,
		Seconds,
		Milliseconds,
		Ticks,
		MinMax = 15
	}
}
