/*
 * In Start, takes the player (tagged Player) and its two child map sections, and hands the player
 * to each section's Map so the sections leapfrog ahead of it.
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
        mPlayer = GameObject.FindWithTag("Player").transform;
        mMap1 = transform.GetChild(0).gameObject;
        mMap2 = transform.GetChild(1).gameObject;
        mMap1.GetComponent<Map>().InitMap(mPlayer);
        mMap2.GetComponent<Map>().InitMap(mPlayer);
    }

}
