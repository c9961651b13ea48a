/*
 * A weapon-screen button hook that adds nothing to ButtonHookWrapper.
 */
using com.bridano.v2.item;
namespace CyviDor
{
    class WeaponButtonHookWrapper : ButtonHookWrapper
    {

    
    }
}
