/*
 * Describes one parameter: its name, index, value range with default, and type.
 */
namespace FMOD.Studio
{
	public struct PARAMETER_DESCRIPTION
	{
		public string name;

		public int index;

		public float minimum;

		public float maximum;

		public float defaultValue;

		public PARAMETER_TYPE type;
	}
}
