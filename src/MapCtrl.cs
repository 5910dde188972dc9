/*
 * On every enable, finds the child roots named left and right and adds a Barrier to each of their
 * children. Each one gets a random speed from 10 to 20, a uniform scale of 10, its side, and its
 * current local position as the reset point.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapCtrl : MonoBehaviour {

    private Transform mLeftRoot;
    private Transform mRightRoot;
    private List<Transform> mLeftList=new List<Transform>();
    private List<Transform> mRightList=new List<Transform>();
    private void OnEnable()
    {
        mLeftRoot = transform.Find("left");
        mRightRoot = transform.Find("right");
        InitMap();
    }
    /// <summary>
    /// 获取地图里的障碍物并初始化
    /// </summary>
    private void InitMap()
    {
        mLeftList.Clear();
        mRightList.Clear();
        for (int i = 0; i < mLeftRoot.childCount; i++)
        {
            //初始化的数据
            BarrierData temData = new BarrierData();
            temData.Dir = BarrierDir.left;
            temData.Speed = Random.Range(10f, 20f);
            temData.Size = Vector3.one * 10;
            // The child's local position at this moment becomes the point it returns to after
            // reaching x 15.
            mLeftRoot.GetChild(i).gameObject.AddComponent<Barrier>().InitBarrier(temData, mLeftRoot.GetChild(i).localPosition);
        }
        for (int i = 0; i < mRightRoot.childCount; i++)
        {
            //初始化的数据
            BarrierData temData = new BarrierData();
            temData.Dir = BarrierDir.right;
            temData.Speed = Random.Range(10f, 20f);
            temData.Size = Vector3.one * 10;
            mRightRoot.GetChild(i).gameObject.AddComponent<Barrier>().InitBarrier(temData, mRightRoot.GetChild(i).localPosition);
        }
    }
}
