/*
 * Event property selectors, numbered zero through four in declaration order.
 */
namespace FMOD.Studio
{
	public enum EVENT_PROPERTY
	{
		CHANNELPRIORITY,
		SCHEDULE_DELAY,
		SCHEDULE_LOOKAHEAD,
		MINIMUM_DISTANCE,
		MAXIMUM_DISTANCE
	}
}
