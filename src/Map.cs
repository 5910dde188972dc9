/*
 * Leapfrogs a road section: once the player's local z reaches this section's z plus 220, the
 * section jumps 440 ahead. InitMap must be called before Update runs.
 */
using UnityEngine;

public class Map : MonoBehaviour {

    private Transform mPlayer;
    private int mIndex;
    private float mOffset=220;
    public void InitMap(Transform player)
    {
        mPlayer = player;
    }
    private void Update()
    {
        if (mPlayer.localPosition.z >= mOffset + transform.localPosition.z)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + mOffset * 2);
        }

    }
}
