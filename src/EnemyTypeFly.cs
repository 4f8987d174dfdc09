/*
 * Moves a flying enemy back and forth between two points placed limtDistance left and right of
 * where it starts. When useChaser is on, it instead flies straight at a collider on searchLayer
 * inside searchRange. Update does both the search and the movement, and whichever point it moves
 * toward also sets its facing, by mirroring the scale saved in Start. When the chase ends, the
 * patrol resumes toward whichever point was next.
 */
using UnityEngine;

public class EnemyTypeFly : MonoBehaviour
{
    public float speed;              // 몬스터의 속도
    public float limtDistance;

    [Header("The Chaser")]
    public bool useChaser;
    public bool previewRange;
    public float searchRange;
    public LayerMask searchLayer;
    public bool onChaser;
    Transform targetChaser;
    

    bool offChaserFlying;
    Vector3[] loopPos;
    int nextPos;

    Vector3 originScale;
    void Start()
    {
        originScale = transform.localScale;
        loopPos = new Vector3[2];

        //최초 Game 실행시 현재 위치에서 시작한다
        loopPos[0] = transform.position + new Vector3(-limtDistance, 0, 0);
        loopPos[1] = transform.position + new Vector3(limtDistance, 0, 0);

        offChaserFlying = true;

    }

    // Update is called once per frame
    void Update()
    {
        if(useChaser)
        {
            // OverlapCircle returns a single collider, so with several in range only one of them
            // is chased.
            Collider2D chaserSearch = Physics2D.OverlapCircle(transform.position, searchRange, searchLayer);
           
            if (chaserSearch != null)
            {
                onChaser = true;
                targetChaser = chaserSearch.transform;
            }else
            {
                onChaser = false;
                targetChaser = null;
            }
            
        }


        if(useChaser && onChaser)
        {
            float step = speed * Time.deltaTime;
            // Moves in both x and y, unlike the ground enemies; speed is in units per second.
            transform.position = Vector3.MoveTowards(transform.position, targetChaser.position, step);

            if(transform.position.x < targetChaser.position.x)
            {
                transform.localScale = new Vector3(originScale.x, originScale.y, 0);
            }else if(transform.position.x > targetChaser.position.x)
            {
                transform.localScale = new Vector3(originScale.x *-1 , originScale.y, 0);
            }

        }else if(offChaserFlying)
        {
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, loopPos[nextPos], step);

            if(transform.position.x < loopPos[nextPos].x)
            {
                transform.localScale = new Vector3(originScale.x, originScale.y, 0);
            }else if(transform.position.x > loopPos[nextPos].x)
            {
                transform.localScale = new Vector3(originScale.x * -1, originScale.y, 0);
            }

            // MoveTowards returns the target exactly once it is within one step, so this
            // comparison succeeds on arrival; e.g. with limtDistance 3 the enemy then swaps
            // between start x minus 3 and start x plus 3.
            if (transform.position == loopPos[nextPos])
            {
                //적군의 도착 포인터를 바꾼다
                offChaserFlying = false;
                nextPos = nextPos == 1 ? 0 : 1;
                offChaserFlying = true;
            }
        }
    }

    void OnDrawGizmosSelected()
    {
        // 원하는 색깔을 설정하고
        if (useChaser && previewRange)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(transform.position, searchRange);
        }
    }
}
