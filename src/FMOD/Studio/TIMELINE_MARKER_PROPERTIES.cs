/*
 * Timeline marker details: the marker's name wrapper plus its timeline position.
 */
namespace FMOD.Studio
{
	public struct TIMELINE_MARKER_PROPERTIES
	{
		public StringWrapper name;

		public int position;
	}
}
