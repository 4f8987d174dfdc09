/*
 * Walks a ground enemy in nextDir and turns it back at cliffs and on hitting obstacleTag. With
 * randomDirection it also picks a new direction every two to four seconds. Update checks for a
 * cliff and sets the animator, FixedUpdate moves the transform, and NextDir reschedules itself
 * through Invoke.
 */
using UnityEngine;

public class EnemyTypeMove : MonoBehaviour
{
    
    public bool useAnimation;
    public bool randomDirection;
    public float speed;              // 몬스터의 속도
    public LayerMask platformLayer;
    public string obstacleTag;
    
    Rigidbody2D rb;                     // 리지드 바디 생성
    Animator animator;
    Vector3 originScale;
    int nextDir;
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

    // Start is called before the first frame update
    void Start()
    {
        
        // Random.Range with ints excludes the max, so this gives -1 or 0, which the next line maps
        // to 1 or -1 with even odds.
        nextDir = Random.Range(-1, 1);
        nextDir = nextDir == 0 ? 1 : -1;



        // Starts the NextDir chain; without randomDirection it only applies the facing.
        Invoke("NextDir", 0);
    }

    // Update is called once per frame
    void Update()
    {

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

        if(useAnimation)
        {
            if(onCliff)
            {
                animator.SetFloat("speed", 0);
            }else
            {
                animator.SetFloat("speed", Mathf.Abs(nextDir));
            }
            
        }
        
    }

    void FixedUpdate()
    {
        rb.transform.position += new Vector3(speed * Time.deltaTime * nextDir, 0, 0);
    }

    void TurnDir()
    {
        nextDir *= -1;
        Flip();

        if (randomDirection)
        {
            // Drops the pending NextDir so that each turn leaves a single chain, and the new
            // direction lasts 2 to 4 seconds before a random change.
            CancelInvoke();
            Invoke("NextDir", RandomNextDirTime());
        }

    }
    void NextDir()
    {
        if (randomDirection)
        {
            // A range of -1 to 2 yields -1, 0 or 1; at 0 the enemy stands still, Flip keeps its
            // facing and the animator speed is 0.
            nextDir = Random.Range(-1, 2);
            Invoke("NextDir", RandomNextDirTime());
        }

        Flip();
    }
    void Flip()
    {
        if (nextDir == -1)
        {
            transform.localScale = new Vector3(originScale.x * -1, originScale.y, originScale.z);
        }
        if (nextDir == 1)
        {
            transform.localScale = new Vector3(originScale.x, originScale.y, originScale.z);
        }
    }

    float RandomNextDirTime()
    {
        return Random.Range(2f, 4f);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == obstacleTag)
        {
            TurnDir();
        }
        
    }
}
