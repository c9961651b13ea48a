// Project enum (written from its caller PetCopyMediator): NPet types (NPetConfigData.getPetType: 1 pet, 2 mount) that the pet copy never offers.
namespace CyviDor
{
	public enum ENPetType
	{
		ENPetType_Universal = 3,
	}
}
