/*
 * Makes an enemy hop straight up with an impulse of jumpForce every jumpDelayTime seconds,
 * starting one delay after Start, through an Invoke that reschedules itself.
 */
using UnityEngine;

public class EnemyTypeJump : MonoBehaviour
{
    

    public float jumpForce;
    public float jumpDelayTime;

    Rigidbody2D rb;

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Start is called before the first frame update
    void Start()
    {
        Invoke("Jump", jumpDelayTime);
    }

    void Jump()
    {
        rb.AddForce(new Vector2(0f, jumpForce), ForceMode2D.Impulse);
        Invoke("Jump", jumpDelayTime);
    }
    
    
}
