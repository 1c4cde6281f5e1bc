/*
 * Drives a Rigidbody2D straight down at a constant speed and removes its object a few seconds
 * later.
 */
using UnityEngine;

public class FireEnemy : MonoBehaviour
{
    private Rigidbody2D rb;
    public float speed;
    // Start is called before the first frame update
    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    private void Update()
    {
        // Resetting velocity every frame keeps the fall steady, discarding any gravity or push
        // gained since.
        rb.velocity = new Vector2(0, -speed);
        // The first call's timer expires first, so the object goes about three seconds after its
        // first Update.
        Destroy(gameObject, 3f);
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            
        }
    }
    private void OnCollisionEnter2D(Collision2D col) {
        if (col.gameObject.tag == "BurbleChat")
        {
            
            
        }
    }
}
