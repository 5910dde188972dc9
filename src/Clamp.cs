/*
 * Reports to the PrizeClawCtrl on the prizeClaw object the first object tagged childs that touches
 * this collider after a reset. It then ignores further contacts until ResetIsGet is called again.
 */
using System.Collections.Generic;
using UnityEngine;

public class Clamp : MonoBehaviour {

    PrizeClawCtrl mCtrl;
    bool mIsGet;
    List<GameObject> mList = new List<GameObject>();
    // Use this for initialization
    void Start ()
    {
        mIsGet = false;
        mCtrl = GameObject.Find("prizeClaw").GetComponent<PrizeClawCtrl>();
	}

    public void ResetIsGet()
    {
        mIsGet = false;
        mList.Clear();
    }
	
	void OnCollisionEnter (Collision collision)
    {
        if (collision.collider.tag.Equals("childs")&&!mIsGet)
        {
            mList.Add(collision.gameObject);
            mCtrl.SetClampObj(mList[Random.Range(0, mList.Count)]);
            mIsGet = true;
        }
	}
}
