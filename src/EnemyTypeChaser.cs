/*
 * Walks an enemy left or right and makes it chase anything on searchLayer that a horizontal ray
 * finds within searchDistance. Update works out the state each frame: a downward ray just ahead
 * finds cliffs and turns the enemy around, then the right and left rays pick a target and face it.
 * FixedUpdate reads that state, moving toward the target's x while chasing and otherwise stepping
 * in nextDir. Facing is set by mirroring the scale saved in Awake, and a collision with
 * obstacleTag clears the target and turns the enemy back.
 */
using UnityEngine;



public class EnemyTypeChaser : MonoBehaviour
{
    public bool useAnimation;
    public float speed;
    public LayerMask platformLayer;
    public string obstacleTag;

    [Header("The Chaser")]
    public bool previewDistance;
    public float searchDistance;
    public LayerMask searchLayer;

    Rigidbody2D rb;
    Animator animator;
    Vector3 originScale;
    /// <summary>
    /// 1 or -1 from Start; a cliff check, a chase or an obstacle changes it.
    /// </summary>
    int nextDir;
    bool onChaser;
    Transform targetChaser;
    bool onCliff;

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        if(useAnimation)
        {
            animator = GetComponent<Animator>();
        }
        
        originScale = transform.localScale;
    }

    void Start()
    {
        // Picks 1 or -1 with even odds, as EnemyTypeMove does, so it patrols from the start.
        nextDir = Random.Range(-1, 1) == 0 ? 1 : -1;
        Flip();
    }

    void Update()
    {

        // The ray starts half a unit ahead in the walking direction and reaches one unit down; no
        // platformLayer hit there counts as a cliff, and the enemy turns in the same frame.
        RaycastHit2D cliffSearch = Physics2D.Raycast(new Vector2(rb.position.x + nextDir * 0.5f, rb.position.y), Vector2.down, 1, platformLayer);

        if (cliffSearch.collider == null)
        {
            onCliff = true;
            TurnDir();
        }
        else
        {
            onCliff = false;
        }

        // The right ray is tested first, so when there is a target on each side the enemy chases
        // the one on the right.
        RaycastHit2D chaserSearch = Physics2D.Raycast(transform.position, Vector3.right, searchDistance, searchLayer);
        RaycastHit2D chaserSearchLeft = Physics2D.Raycast(transform.position, Vector3.left, searchDistance, searchLayer);

        // At a cliff both rays are ignored and the target is cleared, so the turn made by the
        // cliff check stands.
        if (chaserSearch.collider != null && !onCliff)
        {
            onChaser = true;

            targetChaser = chaserSearch.collider.transform;
            nextDir = 1;
            Flip();
        }else if(chaserSearchLeft.collider != null && !onCliff)
        {
            onChaser = true;

            targetChaser = chaserSearchLeft.collider.transform;
            nextDir = -1;
            Flip();
        }else
        {
            onChaser = false;
            targetChaser = null;
        }

        if(useAnimation)
        {
            if (onCliff)
            {
                animator.SetFloat("speed", 0);
            }
            else
            {
                animator.SetFloat("speed", Mathf.Abs(nextDir));
            }
        }
        

    }

    void FixedUpdate()
    {
        if(onChaser && targetChaser != null && !onCliff)
        {
            if(!onCliff)
            {
                // Only x moves toward the target; y and z stay the enemy's own, so the chase
                // itself changes no height.
                float step = speed * Time.deltaTime;
                Vector3 targetPos = new Vector3(targetChaser.position.x, transform.position.y, transform.position.z);
                transform.position = Vector3.MoveTowards(transform.position, targetPos, step);
            }
        }
        else
        {
            // Moves the transform directly instead of setting velocity; inside FixedUpdate,
            // Time.deltaTime equals the fixed step.
            rb.transform.position += new Vector3(speed * Time.deltaTime * nextDir, 0, 0);
        }
        
    }
    void TurnDir()
    {
        nextDir *= -1;
        Flip();

    }
    void Flip()
    {
        if (nextDir == -1)
        {
            transform.localScale = new Vector3(originScale.x *-1, originScale.y, originScale.z);
        }
        if (nextDir == 1)
        {
            transform.localScale = new Vector3(originScale.x, originScale.y, originScale.z);
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        
        
        if (collision.gameObject.tag == obstacleTag)
        {
            // The turn holds only until the next Update: if a ray still sees the target, the chase
            // resumes and nextDir is set again.
            targetChaser = null;
            TurnDir();
        }

    }

    void OnDrawGizmosSelected()
    {
        if(previewDistance)
        {
            Gizmos.color = Color.yellow;

            var leftDistance = transform.position + new Vector3(-searchDistance, 0, 0);
            var rightDistance = transform.position + new Vector3(searchDistance, 0, 0);

            Gizmos.DrawLine(transform.position, leftDistance);
            Gizmos.DrawLine(transform.position, rightDistance);
        }
    }

}
