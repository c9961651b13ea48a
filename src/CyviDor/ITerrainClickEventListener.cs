/*
 * One callback that carries the clicked terrain point as a Vector3.
 */
using UnityEngine;
namespace CyviDor
{
    public interface ITerrainClickEventListener
    {
        void onClickTerrain(Vector3 vec);
    }
}
