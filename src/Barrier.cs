/*
 * Moves an obstacle every physics step along its own negative up axis. Once its local x reaches
 * 15, it goes back to the stored start position with a new random speed. BarrierData carries the
 * scale, speed and side that InitBarrier copies in before movement starts.
 */
using UnityEngine;

public enum BarrierDir
{
    left,
    right,
    max,
}
public class BarrierData
{
    public float Speed { get; set; }
    public Vector3 Size { get; set; }
    public BarrierDir Dir{ get; set; }
}
public class Barrier : MonoBehaviour {
    private float mSpeed;
    private BarrierDir mDir;
    private Vector3 mOriginalPos;
    /// <summary>
    /// init obstacle
    /// </summary>
    /// <param name="data"></param>
    public void InitBarrier(BarrierData data,Vector3 pos)
    {
        transform.localScale = data.Size;
        mSpeed = data.Speed;
        mDir = data.Dir;
        mOriginalPos = pos;
    }
    private void FixedUpdate()
    {
        Move();
    }
    /// <summary>
    /// 根据方向移动
    /// </summary>
    private void Move()
    {
        if (mDir == BarrierDir.left)
        {
            transform.Translate(-transform.up * Time.fixedDeltaTime * mSpeed, Space.World);
            if (transform.localPosition.x >= 15)
            {
                // With float bounds, this adds between 1 - speed and 1, so the new speed lies in
                // [1, speed + 1]. For example, a speed of 15 becomes anything from 1 to 16.
                mSpeed = mSpeed + Random.Range(-mSpeed + 1, 1);
                transform.localPosition = mOriginalPos;
            }
        }
        else if(mDir == BarrierDir.right)
        {
            transform.Translate(-transform.up * Time.fixedDeltaTime * mSpeed, Space.World);
            if (transform.localPosition.x >= 15)
            {
                mSpeed = mSpeed + Random.Range(-mSpeed + 1, 1);
                transform.localPosition = mOriginalPos;
            }
        }


    }
}
