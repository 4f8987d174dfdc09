/*
 * Tracks the player's hit points and reacts to messages sent by enemies and items. Damaged lowers
 * hp, drives the animator and knocks the player away from the enemy. SteppedAttackReaction bounces
 * the player after a stomp, and ItemGet with id 0 ends the level. Both death and clear set isDie,
 * disable movement and jumping, and forward the result to an object named PlayMgr, falling back to
 * a log line when there is none.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public int hp;
    public int hpMax;

    Rigidbody2D rb;
    Animator animator;
    bool isDie;
    
    void Awake()
    {
        Time.timeScale = 1;
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();


    }

    void Start()
    {
        
        hp = hpMax;
    }

    /// <summary>
    /// enemy may be null, which takes damage without the knockback.
    /// </summary>
    void Damaged(GameObject enemy)
    {

        if (!isDie)
        {
            hp--;
            animator.SetInteger("hp", hp);
            animator.SetTrigger("isDamaged");

            if (enemy != null)
            {
                DamagedReaction(enemy);
            }

            if (hp <= 0)
            {
                isDie = true;
                PlayerPause();
                // Game over comes a second later through Invoke, which runs on scaled time, so the
                // hit animation has time to play.
                Invoke("GameOver", 1);
            }
        }

    }
    void ItemGet(int type)
    {
        switch (type)
        {
            case 0:
                GameClear();
                break;
            case 1:
                Debug.Log("Apple get" );
                break;
        }
    }

    void GameOver()
    {
        if(GameObject.Find("PlayMgr") != null)
        {
            GameObject.Find("PlayMgr").SendMessage("GameOver");
        }else
        {
            Debug.Log("GameOver");
        }
        
    }
    void GameClear()
    {
        isDie = true;
        PlayerPause();

        if (GameObject.Find("PlayMgr") != null)
        {
            GameObject.Find("PlayMgr").SendMessage("GameClear");
        }
        else
        {
            Debug.Log("GameClear");
        }
    }
    void PlayerPause()
    {
        if (GetComponent<PlayerMove>() != null)
        {
            GetComponent<PlayerMove>().enabled = false;
        }
        if(GetComponent<PlayerJump>() != null)
        {
            GetComponent<PlayerJump>().enabled = false;
        }

        gameObject.layer = 1;
    }
    void DamagedReaction(GameObject enemy)
    {
        rb.velocity = Vector2.zero;
        // Pushes the player 2 units sideways away from the enemy, e.g. player x 3 and enemy x 5
        // give -2, to the left; an equal x also gives -2.
        int dir = transform.position.x - enemy.transform.position.x > 0 ? 2 : -2;
        rb.AddForce(new Vector2(dir, 5f), ForceMode2D.Impulse);
    }
    void SteppedAttackReaction()
    {
        // Velocity is not cleared first, so the bounce adds to the current motion.
        rb.AddForce(new Vector2(0f, 10f), ForceMode2D.Impulse);
    }
}
