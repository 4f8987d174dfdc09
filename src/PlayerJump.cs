/*
 * Lets the player jump up to maxJumpCount times before landing, counting each impulse and
 * resetting the count when PlayerTranformState reports ground.
 */
using UnityEngine;

public class PlayerJump : MonoBehaviour
{
    public bool useAnimation;
    public float jumpForce;
    public int maxJumpCount = 1;

    int jumpCount = 0;

    PlayerTranformState playerTState;
    Rigidbody2D rb;
    Animator animator;



    void Awake()
    {
        playerTState = GetComponent<PlayerTranformState>();

        rb = GetComponent<Rigidbody2D>();
        if(useAnimation)
        {
            animator = GetComponent<Animator>();
        }
        
    }

    void Update()
    {
        if (Input.GetButtonDown("Jump") && jumpCount < maxJumpCount)
        {
            
            Jump();
        }

        // Requiring a velocity that is not upward stops the reset in the frames right after a
        // jump, while the ground box still overlaps the platform.
        if (playerTState.onPlatform && rb.velocity.y <= 0)
        {
           
            OnLand();

        }
    }


    void Jump()
    {
        jumpCount++;


        rb.AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);

    }

    void OnLand()
    {
        jumpCount = 0;
    }


    void ButtonJump()
    {
        if (jumpCount < maxJumpCount)
        {
            Jump();
        }
    }
}
