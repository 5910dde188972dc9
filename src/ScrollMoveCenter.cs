/*
 * Snaps a ScrollRect's content so that one child sits at the centre, and enlarges the children by
 * how close they are to that centre. Children from index 1 to childCount-2 are selectable. Init
 * caches their size and positions, and a coroutine places index 1 after the first frame. Drags,
 * the left and right buttons and the SetCenterIndex setter change curCenterIndex and tween the
 * content there with DOTween. While isMove is set, Update rescales the items every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ScrollMoveCenter : MonoBehaviour,IBeginDragHandler,IEndDragHandler,IDragHandler {

    ScrollRect sRect;
    Transform centerTra;

    bool isDrag;
    Vector2 startTouchPos;
    bool isready;


    public Button btn_left;
    public Button btn_right;


    MoveDirection mMoveDire;

    int curCenterIndex;
    float childWidth;
    float childCount;
    float startLeftPos;
    float curContentPos;

    List<Transform> childItemList;
    List<float> childPosList;

    bool isMove;

    float addMaxScale = 0.3f;


    void Awake()
    {
        centerTra = transform.Find("centerPoint");
        startTouchPos = Vector2.zero;
        isready = false;
        sRect = GetComponent<ScrollRect>();
        if (sRect!=null && sRect.content!=null)
        {
            isready = true;
        }
        btn_left.onClick.AddListener(TweenLeftOnClick);
        btn_right.onClick.AddListener(TweenRightOnClick);
        Init();
        StartCoroutine(Wait());
    }



    IEnumerator Wait()
    {
        yield return new WaitForEndOfFrame();
        // Index 1 is the first selectable child, and this initial position is applied without a
        // tween.
        curCenterIndex = 1;
        sRect.content.localPosition = GetEndPos();
        Debug.LogError("--++ "+GetEndPos());
        SetChildScale();
    }




    public int SetCenterIndex
    {
        get
        {
            return curCenterIndex;
        }
        set
        {
            curCenterIndex = value;
            MoveToCenter();
        }
    }

    void MoveToCenter()
    {
        isMove = true;
        sRect.content.DOLocalMove(GetEndPos(), 0.3f);
    }




    Vector3 GetEndPos()
    {
        // For 5 children of width 100, startLeftPos is 100, so index 1 maps to 100, index 2 to 0
        // and index 3 to -100. Only the scrolling axis is overwritten.
        float endPos = startLeftPos - (curCenterIndex - 1) * childWidth;
        Vector3 v3 = sRect.content.localPosition;
        if (sRect.horizontal)
        {
            v3.x = endPos;
        }
        else
        {
            v3.y = endPos;
        }

        return v3;
    }


    public void Init()
    {
        childItemList = new List<Transform>();
        childPosList = new List<float>();
        childCount = sRect.content.childCount;
        if (sRect.horizontal)
        {
            childWidth = sRect.content.GetChild(0).GetComponent<RectTransform>().sizeDelta.x;
        }
        else
        {
            childWidth = sRect.content.GetChild(0).GetComponent<RectTransform>().sizeDelta.y;
        }

        startLeftPos = childWidth * (childCount / 2f - 1.5f);

        // The first and last children are left out. childPosList holds each item's centre measured
        // from the content's start edge, for example 150 for index 1 at width 100.
        for (int i = 1; i < childCount - 1; i++)
        {
            childItemList.Add(sRect.content.GetChild(i));
            childPosList.Add((i + 0.5f) * childWidth);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Only drags that begin on a direct child of the content record a start position.
        if (eventData.pointerEnter.transform.parent.Equals(sRect.content) && isready)
        {
            isMove = true;
            startTouchPos = eventData.position;
        }
    }




    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // A zero start position means no qualifying drag has been recorded, so the content is not
        // snapped.
        if (startTouchPos != Vector2.zero)
        {
            if (sRect.horizontal)
            {
                if (startTouchPos.x > eventData.position.x)
                {
                    mMoveDire = MoveDirection.left;
                }
                else
                {
                    mMoveDire = MoveDirection.right;
                }
            }
            else
            {
                if (startTouchPos.y > eventData.position.y)
                {
                    mMoveDire = MoveDirection.down;
                }
                else
                {
                    mMoveDire = MoveDirection.up;
                }
            }
            MoveToNearest();
        }   
        
        
    }

    void MoveToNearest()
    {
        float Dis = -1f;
        int Index = 0;
        // Picks the inner child whose world position is closest to centerPoint, using -1 as the
        // not-yet-set marker for the first candidate.
        for (int i = 1; i < sRect.content.childCount - 1; i++)
        {
            Transform t = sRect.content.GetChild(i);
            var dis = Vector3.Distance(centerTra.position, t.position);
            if (Mathf.Abs(dis) < Dis || Dis == -1)
            {
                Dis = dis;
                Index = i;
            }
        }
        curCenterIndex = Index;
        MoveToCenter();
    }

    void TweenLeftOnClick()
    {
        if (curCenterIndex>1)
        {
            curCenterIndex--;
            MoveToCenter();
        }
    }

    void TweenRightOnClick()
    {
        // Together with the check in TweenLeftOnClick, this keeps the index between 1 and
        // childCount-2, the same range Init covers.
        if (curCenterIndex < childCount - 2)
        {
            curCenterIndex++;
            MoveToCenter();
        }
    }

    private void Update()
    {
        if (isMove)
        {
            SetChildScale();
        }
    }

    void SetChildScale()
    {
        ContentConToChildPos();
        for (int i = 0; i < childItemList.Count; i++)
        {
            Transform item = childItemList[i];
            // Distance is measured in item widths and capped at 1. So the scale is 1.3 for the
            // centred item, 1.15 half a width away, and 1.0 from one full width on.
            float disScale = Mathf.Abs(childPosList[i] - curContentPos) / childWidth;
            if (disScale > 1)
            {
                disScale = 1;
            }
            item.localScale = Vector3.one * (1f + (addMaxScale * (1f - disScale)));
        }
    }




    void ContentConToChildPos()
    {
        if (sRect.horizontal)
        {
            curContentPos = sRect.content.localPosition.x;
        }
        else
        {
            curContentPos = sRect.content.localPosition.y;
        }
        // Converts the content offset into the same measure as childPosList. With 5 children of
        // width 100 and x at 100, this gives -100 + 250 = 150, the centre of child 1.
        curContentPos = curContentPos * -1 + childCount * childWidth / 2f;
    }



}
