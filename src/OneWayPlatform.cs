using UnityEngine;

/// <summary>
/// Platform the player lands on from above and drops through while holding down; it tells the
/// player's PlayerTranformState while the player is on it.
/// </summary>
public class OneWayPlatform : MonoBehaviour
{
    PlatformEffector2D effector;

    void Awake()
    {
        effector = GetComponent<PlatformEffector2D>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<PlayerTranformState>().SetOnWayPlatform(true);
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<PlayerTranformState>().SetOnWayPlatform(false);
            // Turned back once the player is off, so it can be landed on again.
            effector.rotationalOffset = 0;
        }
    }

    /// <summary>
    /// Sent by PlayerTranformState.FlipCurrentOneWayPlatform; turned round, the platform no longer
    /// holds the player from above.
    /// </summary>
    void FlipPlatform()
    {
        effector.rotationalOffset = 180;
    }
}
