/*
 * Builds an endless road along the x axis from five road prefabs loaded from Resources. Start
 * places one short road at the origin and calls InitMap to chain ten random pieces after it, each
 * positioned from the previous piece's mesh width. Some pieces get a coloured send point, or
 * barrier cars parented to named lane points. InitMap records the fifth new piece as a key point
 * and the tenth as the anchor for the next batch. Update calls InitMap again from that anchor once
 * the player's x passes the key point, and old pieces are deleted as new ones are built.
 */
using UnityEngine;
using System.Collections.Generic;

public class Maps : MonoBehaviour
{
    private GameObject road1Clone;
    private GameObject road2Clone;
    private GameObject road3Clone;
    private GameObject road4Clone;
    private GameObject road5Clone;
    private GameObject carClone;


    /// <summary>
    /// Resources paths of the five road prefabs, which Start loads and CloneMap1 to CloneMap5
    /// instantiate in the same order.
    /// </summary>
    private string road1Path = "Prefab/Map/Roads/Road short";
    private string road2Path = "Prefab/Map/Roads/Road  centre";
    private string road3Path = "Prefab/Map/Roads/Road long";
    private string road4Path = "Prefab/Map/Roads/Crossroads 2";
    private string road5Path = "Prefab/Map/Roads/Crossroads 3";


    /// <summary>
    /// Resources paths of the barrier car prefabs that Start loads into mBarrierCars.
    /// </summary>
    private string barrierCar1Path = "Prefab/Car/BarierCar/计程车";
    private string barrierCar2Path = "Prefab/Car/BarierCar/215公交车";
    private string barrierCar3Path = "Prefab/Car/BarierCar/303公交车";
    private string barrierCar4Path = "Prefab/Car/BarierCar/414公交车";
    private string barrierCar5Path = "Prefab/Car/BarierCar/救护车";

    GameDifficultLevel mGameDifficultLevel = GameDifficultLevel.low;

    private Transform mMapRoot;

    /// <summary>
    /// Set only in Start, to the first road; InitMap takes every piece's z from it.
    /// </summary>
    private Transform mPriorTrans;

    private bool mIsUpdateRoad = true;

    /// <summary>
    /// Placed road pieces in creation order, oldest at index 0.
    /// </summary>
    private List<GameObject> mDestroyObjs = new List<GameObject>();

    /// <summary>
    /// Lane choice for the Crossroads 2 piece, 0 or 1.
    /// </summary>
    private int point_a;
    private int point_b;

    /// <summary>
    /// Left and right lane choices for the Crossroads 3 piece, each 0 to 2.
    /// </summary>
    private int point_aa;
    private int point_bb;

    private List<string> mBarrierCarPaths = new List<string>();

    private List<GameObject> mBarrierCars = new List<GameObject>();

    /// <summary>
    /// Last piece of the latest batch, where the next batch is chained on.
    /// </summary>
    private Transform mUpdatePos;
    /// <summary>
    /// Local position of the fifth piece of the latest batch; Update compares the player's x with
    /// it.
    /// </summary>
    private Vector3 mKeyPoint;
    Transform mPlayer;
    void Start()
    {
        mMapRoot = GameObject.Find("Map").transform;

        road1Clone = Resources.Load(road1Path) as GameObject;
        road2Clone = Resources.Load(road2Path) as GameObject;
        road3Clone = Resources.Load(road3Path) as GameObject;
        road4Clone = Resources.Load(road4Path) as GameObject;
        road5Clone = Resources.Load(road5Path) as GameObject;

        mBarrierCars.Add(Resources.Load(barrierCar1Path) as GameObject);
        mBarrierCars.Add(Resources.Load(barrierCar2Path) as GameObject);
        mBarrierCars.Add(Resources.Load(barrierCar3Path) as GameObject);
        mBarrierCars.Add(Resources.Load(barrierCar4Path) as GameObject);
        mBarrierCars.Add(Resources.Load(barrierCar5Path) as GameObject);


        // This first piece is never added to mDestroyObjs, so InitMap never deletes it.
        mPriorTrans = CloneMap1();

        mPriorTrans.localPosition = Vector3.zero;

        InitMap(mPriorTrans);

        mPlayer = GameObject.FindWithTag("Player").transform;



    }

    /// <summary>
    /// Appends ten random road pieces after priorTrans, first deleting the oldest batch once twenty
    /// pieces are held.
    /// </summary>
    void InitMap(Transform priorTrans)
    {
        Transform trans = null;

        // Trimming runs before new pieces are added, so at most twenty are held. The first and
        // second calls find 0 and 10 pieces and delete nothing; the third finds 20 and deletes the
        // oldest 10, together with their child cars.
        while (mDestroyObjs.Count > 10)
        {
            Destroy(mDestroyObjs[0]);
            mDestroyObjs.RemoveAt(0);
        }

        for (int i = 0; i < 10; i++)
        {
            // Int Range excludes 100, giving 0 to 99: 0-10 short road (11%), 11-20 centre road
            // (10%), 21-40 long road with a send point (20%), 41-60 Crossroads 2 (20%), 61-99
            // Crossroads 3 (39%).
            int value = Random.Range(0, 100);

            if (value <= 10)
            {
                trans = CloneMap1();
            }
            else if (value > 10 && value <= 20)
            {
                trans = CloneMap2();
            }
            else if (value > 20 && value <= 40)
            {
                trans = CloneMap3();
                ShowSendPoint(trans);
            }
            else if (value > 40 && value <= 60)
            {
                trans = CloneMap4();

                // point_a picks one of two pairings, left lane 1 with right lane 2 or left lane 2
                // with right lane 1, so the two cars never use the same lane number.
                point_a = Random.Range(0, 2);
                point_b = Random.Range(0, 2);

                if (point_a == 0)
                {
                    GameObject carClone = Instantiate(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(trans.Find("left_point_1"), carClone);
                    BarrierData barrierData = new BarrierData();
                    barrierData.Dir = BarrierDir.left;
                    // Float Range includes both ends, so each car's speed is 2 to 4.
                    barrierData.Speed = Random.Range(2f,4);
                    barrierData.Size = Vector3.one * 0.2f;
                    // CloneCar sets the car's transform first; direction, speed and size then go
                    // to an added Barrier component.
                    carClone.AddComponent<Barrier>().InitBarrier(barrierData, new Vector3(0, 0, 0));

                    GameObject carClone2 = Instantiate(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(trans.Find("right_point_2"), carClone2);

                    BarrierData barrierData2 = new BarrierData();
                    barrierData2.Dir = BarrierDir.right;
                    barrierData2.Speed = Random.Range(2f,4);
                    barrierData2.Size = Vector3.one*0.2f;
                    carClone2.AddComponent<Barrier>().InitBarrier(barrierData2, new Vector3(0, 0, 0));

                }
                else
                {
                    GameObject carClone3 = Instantiate(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(trans.Find("left_point_2"), carClone3);

                    BarrierData barrierData3 = new BarrierData();
                    barrierData3.Dir = BarrierDir.left;
                    barrierData3.Speed = Random.Range(2f,4);
                    barrierData3.Size = Vector3.one*0.2f;
                    carClone3.AddComponent<Barrier>().InitBarrier(barrierData3, new Vector3(0, 0, 0));

                    GameObject carClone4 = Instantiate(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(trans.Find("right_point_1"), carClone4);

                    BarrierData barrierData4 = new BarrierData();
                    barrierData4.Dir = BarrierDir.right;
                    barrierData4.Speed = Random.Range(2f,4);
                    barrierData4.Size = Vector3.one*0.2f;
                    carClone4.AddComponent<Barrier>().InitBarrier(barrierData4, new Vector3(0, 0, 0));

                }


            }
            else
            {
                trans = CloneMap5();

                // A left car always goes to lane point_aa + 1. The right car is added only when
                // point_bb names another lane, which holds for 6 of the 9 equally likely pairs.
                point_aa = Random.Range(0, 3);
                point_bb = Random.Range(0, 3);
                if (point_aa == 0)
                {
                    GameObject carClone5 = Instantiate(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(trans.Find("left_point_1"), carClone5);


                    BarrierData barrierData5 = new BarrierData();
                    barrierData5.Dir = BarrierDir.left;
                    barrierData5.Speed = Random.Range(2f,4);
                    barrierData5.Size = Vector3.one*0.2f;
                    carClone5.AddComponent<Barrier>().InitBarrier(barrierData5, new Vector3(0, 0, 0));
                }
                else if (point_aa == 1)
                {
                    GameObject carClone7 = Instantiate(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(trans.Find("left_point_2"), carClone7);

                    BarrierData barrierData7 = new BarrierData();
                    barrierData7.Dir = BarrierDir.left;
                    barrierData7.Speed = Random.Range(2f,4);
                    barrierData7.Size = Vector3.one*0.2f;
                    carClone7.AddComponent<Barrier>().InitBarrier(barrierData7, new Vector3(0, 0, 0));
                }
                else
                {
                    GameObject carClone9 = Instantiate(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(trans.Find("left_point_3"), carClone9);


                    BarrierData barrierData9 = new BarrierData();
                    barrierData9.Dir = BarrierDir.left;
                    barrierData9.Speed = Random.Range(2f,4);
                    barrierData9.Size = Vector3.one*0.2f;
                    carClone9.AddComponent<Barrier>().InitBarrier(barrierData9, new Vector3(0, 0, 0));

                }




                // With point_aa 1 and point_bb 1, for example, every condition below fails and the
                // piece gets one car.
                if (point_bb == 0 && point_aa != 0)
                {

                   
                    GameObject carClone6 = Instantiate(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);

                    CloneCar(trans.Find("right_point_1"), carClone6);

                    BarrierData barrierData6 = new BarrierData();
                    barrierData6.Dir = BarrierDir.right;
                    barrierData6.Speed = Random.Range(2f,4);
                    barrierData6.Size = Vector3.one*0.2f;
                    carClone6.AddComponent<Barrier>().InitBarrier(barrierData6, new Vector3(0, 0, 0));
                }
                else if (point_bb == 1 && point_aa != 1)
                {
                    GameObject carClone8 = Instantiate(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(trans.Find("right_point_2"), carClone8);


                    BarrierData barrierData8 = new BarrierData();
                    barrierData8.Dir = BarrierDir.right;
                    barrierData8.Speed = Random.Range(2f,4);
                    barrierData8.Size = Vector3.one*0.2f;
                    carClone8.AddComponent<Barrier>().InitBarrier(barrierData8, new Vector3(0, 0, 0));
                }
                else if (point_bb == 2 && point_aa != 2)
                {
                    GameObject carClone10 = Instantiate(mBarrierCars[Random.Range(0, mBarrierCars.Count)]);
                    CloneCar(trans.Find("right_point_3"), carClone10);

                    BarrierData barrierData10 = new BarrierData();
                    barrierData10.Dir = BarrierDir.right;

                    barrierData10.Speed = Random.Range(2f,4);
                    barrierData10.Size = Vector3.one*0.2f;
                    carClone10.AddComponent<Barrier>().InitBarrier(barrierData10, new Vector3(0, 0, 0));
                }


            }

            // Centres sit half the sum of both mesh widths apart, less 0.05, so neighbours overlap
            // by 0.05. A prior piece at x 10 with width 4 followed by a new piece of width 6 gives
            // 10 - 0.05 + 5 = 14.95.
            trans.localPosition = new Vector3(priorTrans.localPosition.x - 0.05f + (priorTrans.GetComponent<MeshFilter>().mesh.bounds.size.x + trans.GetComponent<MeshFilter>().mesh.bounds.size.x) / 2, 0, mPriorTrans.localPosition.z);

            priorTrans = trans;
            mDestroyObjs.Add(trans.gameObject);

            // The tenth piece anchors the next batch and the fifth becomes the key point, so the
            // next batch is built while five pieces still lie ahead of it.
            if (i == 9)
            {
                mUpdatePos = priorTrans;

            }
            else if (i == 4)
            {
                mKeyPoint = priorTrans.localPosition;
                mIsUpdateRoad = true;
            }
        }

    }

    /// <summary>
    /// Instantiates a road prefab under the map root with zero local rotation and unit local scale;
    /// CloneMap2 to CloneMap5 repeat this for the other prefabs.
    /// </summary>
    Transform CloneMap1()
    {
        GameObject clone = Instantiate(road1Clone);

        clone.transform.SetParent(mMapRoot);

        clone.transform.localEulerAngles = Vector3.zero;
        clone.transform.localScale = Vector3.one;

        return clone.transform;
    }

    Transform CloneMap2()
    {
        GameObject clone = Instantiate(road2Clone);

        clone.transform.SetParent(mMapRoot);

        clone.transform.localEulerAngles = Vector3.zero;

        clone.transform.localScale = Vector3.one;
        return clone.transform;
    }


    Transform CloneMap3()
    {
        GameObject clone = Instantiate(road3Clone);

        clone.transform.SetParent(mMapRoot);

        clone.transform.localEulerAngles = Vector3.zero;

        clone.transform.localScale = Vector3.one;
        return clone.transform;
    }


    Transform CloneMap4()
    {
        GameObject clone = Instantiate(road4Clone);

        clone.transform.SetParent(mMapRoot);


        clone.transform.localEulerAngles = Vector3.zero;

        clone.transform.localScale = Vector3.one;
        return clone.transform;

    }

    Transform CloneMap5()
    {
        GameObject clone = Instantiate(road5Clone);

        clone.transform.SetParent(mMapRoot);

        clone.transform.localEulerAngles = Vector3.zero;

        clone.transform.localScale = Vector3.one;
        return clone.transform;

    }

    /// <summary>
    /// Places a car at the lane point's origin, rotated -90 and 90 degrees about x and y, at a
    /// fifth of its size.
    /// </summary>
    void CloneCar(Transform parent, GameObject car)
    {
        car.transform.SetParent(parent);

        car.transform.localPosition = Vector3.zero;

        car.transform.localRotation = Quaternion.Euler(-90, 90, 0);

        car.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

    }


    /// <summary>
    /// Because InitMap moves the key point to the fifth new piece, this check fires once per batch
    /// as the player advances.
    /// </summary>
    void Update()
    {

        if (mPlayer != null)
        {
            if (mPlayer.localPosition.x >= mKeyPoint.x && mIsUpdateRoad)
            {
                InitMap(mUpdatePos);
             
            }
        }

    }


    /// <summary>
    /// Reading material gives this renderer its own copy, so the random colour does not change the
    /// prefab or other pieces.
    /// </summary>
    void ShowSendPoint(Transform trans)
    {
        GameObject sendPointObj = trans.GetChild(0).gameObject;
        sendPointObj.SetActive(true);
        sendPointObj.GetComponent<MeshRenderer>().material.color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
    }

}
