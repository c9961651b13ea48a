/*
 * User property with a type tag and one value slot per type.
 */
namespace FMOD.Studio
{
	public struct USER_PROPERTY
	{
		public string name;

		public USER_PROPERTY_TYPE type;

		public int intValue;

		public bool boolValue;

		public float floatValue;

		public string stringValue;
	}
}
