/*
 * Moves the player sideways from the raw horizontal axis, and when down is pressed on a one-way
 * platform it asks PlayerTranformState to flip that platform. Update reads input and sets facing;
 * FixedUpdate applies the move and the animator speed.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    public float speed;
    public bool useAnimation;

    [Header("Joystick Setting")]
    public bool useJoystick;
    

    Vector2 move;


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
        move.x = Input.GetAxisRaw("Horizontal") * speed;
        move.y = Input.GetAxisRaw("Vertical") * speed;

        if(move.y < 0 && playerTState.GetOnWayPlatform)
        {
            playerTState.FlipCurrentOneWayPlatform();
        }
        
        Flip();
    }


    void FixedUpdate()
    {

        // Moves the transform directly, so only x changes here and vertical motion stays with the
        // Rigidbody2D.
        transform.position += new Vector3(move.x * Time.fixedDeltaTime, 0, 0);

        PlayAnimation();
    }

    void PlayAnimation()
    {
        if(useAnimation)
        {
            animator.SetFloat("speed", Mathf.Abs(move.x));
        }
    }
    void StopAnimation()
    {
        if(useAnimation)
        {
            animator.SetFloat("speed", 0);
        }
    }

    void Flip()
    {
        if (move.x < 0)
        {
            // Sets an absolute scale, so any other scale on the player is replaced; the 2 degree
            // tilt leans the player toward its direction of travel.
            transform.localScale = new Vector3(-1, 1, 1);
            transform.eulerAngles = new Vector3(0, 0, 2f);
        }
        else if (move.x > 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
            transform.eulerAngles = new Vector3(0, 0, -2f);
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
    }
}
