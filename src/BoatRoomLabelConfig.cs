/*
 * Holds the two mesh text labels, rank and power, for one ranking entry.
 */
using UnityEngine;

//排行榜前端页面的排名和战力UI
public class BoatRoomLabelConfig : MonoBehaviour
{
    public MeshUILabelWrapper      label;
    public MeshUILabelWrapper      power;   

}
