/*
 * Hands its id through ItemGet to a Player-tagged collider that enters its trigger, and removes
 * itself afterwards if doDestroy is set.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public int id;
    public bool doDestroy;


    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            collision.SendMessage("ItemGet", id);
            if(doDestroy)
            {
                Destroy(gameObject);
            }
        }
    }
}
