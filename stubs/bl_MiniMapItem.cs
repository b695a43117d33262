// Stand-in for the minimap asset's bl_MiniMapItem: the scripts only switch it on and off.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
}
