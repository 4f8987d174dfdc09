/*
 * Gives an enemy hit points and decides what happens when the player touches it. If stepped mode
 * is on and a collider on checkLayer overlaps a thin strip along the top of the enemy's box, the
 * enemy loses a point and the player bounces. Otherwise the player is sent Damaged with this
 * enemy, for knockback. The strip is worked out once in Awake from the BoxCollider2D and the scale
 * at that time. At zero hit points Die disables the collider and any EnemyTypeMove,
 * EnemyTypeChaser or EnemyTypeFly, DamagedReaction plays a fall, and the object is destroyed a
 * second later.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public int hp;
    public int hpMax = 1;

    [Header("Stepped  Mod")]
    public bool useSteppedMod;
    public LayerMask checkLayer;
    Vector3 steppedCheckBoxOffset;
    Vector3 steppedCheckBoxSize;



    Rigidbody2D rb;
    SpriteRenderer sprite;
    /// <summary>
    /// Set by Die; both contact handlers check it, so an enemy that is falling after death neither
    /// hurts the player nor can be stomped again.
    /// </summary>
    bool isDie;
    
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        sprite = GetComponent<SpriteRenderer>();
        CallSteppedRange();
    }
    void Start()
    {
        hp = hpMax;
    }

    void Damaged()
    {
        // A hit that leaves hp above zero has no visible reaction: with hpMax 2 the first stomp
        // only drops hp to 1.
        hp--;
        if(hp <=0)
        {
            Die();
            DamagedReaction();
            Destroy(gameObject, 1f);
        }
    }
    void Die()
    {
        isDie = true;
        GetComponent<BoxCollider2D>().enabled = false;
        if(GetComponent<EnemyTypeMove>() != null)
        {
            GetComponent<EnemyTypeMove>().enabled = false;
        }
        if (GetComponent<EnemyTypeChaser>() != null)
        {
            GetComponent<EnemyTypeChaser>().enabled = false;
        }
        if (GetComponent<EnemyTypeFly>() != null)
        {
            GetComponent<EnemyTypeFly>().enabled = false;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Player" && !isDie)
        {
            if (useSteppedMod && CheckUpPlayer())
            {
                Damaged();
                collision.gameObject.SendMessage("SteppedAttackReaction");
            }
            else
            {
                collision.collider.SendMessage("Damaged", gameObject);
            }
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" && !isDie)
        {
            if (useSteppedMod && CheckUpPlayer())
            {
                Damaged();
                collision.gameObject.SendMessage("SteppedAttackReaction");
            }
            else
            {
                collision.SendMessage("Damaged", gameObject);
            }
        }
    }

    bool CheckUpPlayer()
    {
        if(Physics2D.OverlapBoxAll(transform.position + steppedCheckBoxOffset, steppedCheckBoxSize, 0, checkLayer).Length > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    void CallSteppedRange()
    {
        BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
        // Strip sits on the top edge of the collider, e.g. offset y 0 and size y 1 gives a strip
        // centred at y 0.5, 0.05 tall.
        // The box query is in world space, so the collider's offset and size take the scale.
        Vector3 scale = transform.localScale;
        steppedCheckBoxOffset = new Vector3(boxCollider.offset.x * scale.x, boxCollider.offset.y * scale.y + (boxCollider.size.y / 2f) * Mathf.Abs(scale.y), 0);
        // Abs keeps the width positive on a mirrored enemy, e.g. size x 1 with scale x -2 gives a
        // strip 2 wide, while the offset x above keeps its sign so it mirrors with the sprite.
        steppedCheckBoxSize = new Vector3(boxCollider.size.x * Mathf.Abs(scale.x), 0.05f, 0);
    }
    void DamagedReaction()
    {
        sprite.color = new Color(1, 1, 1, 0.5f);
        sprite.flipY = true;
        // Gravity is forced on so an enemy with zero gravity scale, such as a flyer, still falls
        // after death.
        if(rb.gravityScale <= 0)
        {
            rb.gravityScale = 3f;
        }
        rb.velocity = Vector2.zero;
        rb.AddForce(new Vector2(0, 7f), ForceMode2D.Impulse);
    }
}
