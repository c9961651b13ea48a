/*
 * Type tags for user property values, INTEGER through STRING, starting at zero.
 */
namespace FMOD.Studio
{
	public enum USER_PROPERTY_TYPE
	{
		INTEGER,
		BOOLEAN,
		FLOAT,
		STRING
	}
}
