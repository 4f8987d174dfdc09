/*
 * Checks each physics step for platformLayer colliders in a box placed by offset and size relative
 * to the player. It publishes the result as onPlatform for PlayerJump and keeps the first collider
 * found as currentPlatform, which is sent FlipPlatform on request.
 */
using UnityEngine;

public class PlayerTranformState : MonoBehaviour
{
    public bool onPlatform;


    [Header("Platform Check Collider Setting")]
    public bool previewCollider;
    public Vector3 platformCheckBoxOffset;
    public Vector3 platformCheckBoxSize;
    public LayerMask platformLayer;

    bool oneWayPlatform;
    Transform currentPlatform;

    void FixedUpdate()
    {
        CheckDownPlatform();
    }

    void CheckDownPlatform()
    {
        var searchBox = Physics2D.OverlapBoxAll(transform.position + platformCheckBoxOffset, platformCheckBoxSize, 0, platformLayer);
        

        if(searchBox.Length > 0)
        {
            onPlatform = true;
            // currentPlatform keeps this value after the player leaves the platform, until another
            // platform is found.
            currentPlatform = searchBox[0].transform;
        }else
        {
            onPlatform = false;
        }
        
    }

    void OnDrawGizmosSelected()
    {
        
        if (previewCollider)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireCube(transform.position + platformCheckBoxOffset, platformCheckBoxSize);
        }
    }

    /// <summary>
    /// Read by PlayerMove before it flips the current platform.
    /// </summary>
    public bool GetOnWayPlatform
    {
        get { return oneWayPlatform; }
    }
    public void SetOnWayPlatform(bool value)
    {
        oneWayPlatform = value;
    }

    public void FlipCurrentOneWayPlatform()
    {
        currentPlatform.SendMessage("FlipPlatform");
    }
}
