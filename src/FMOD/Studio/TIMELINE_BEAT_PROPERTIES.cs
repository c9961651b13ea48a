/*
 * Timeline beat details: bar, beat, position, tempo and both time signature parts.
 */
namespace FMOD.Studio
{
	public struct TIMELINE_BEAT_PROPERTIES
	{
		public int bar;

		public int beat;

		public int position;

		public float tempo;

		public int timeSignatureUpper;

		public int timeSignatureLower;
	}
}
