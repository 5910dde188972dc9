/*
 * A component holding private fields for the player and two map sections, with an empty Start.
 */
using UnityEngine;

/// <summary>
/// 控制地图的循环滚动
/// </summary>
public class MapReptScrollCtrl : MonoBehaviour {

    //玩家
    private Transform mPlayer;
    //第一块地图
    private GameObject mMap1;
    //第二块地图
    private GameObject mMap2;
    private void Start()
    {
        
    }

}
