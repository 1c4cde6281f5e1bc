/*
 * Once activeMovement is set, steers a Rigidbody2D sideways each frame from device tilt, or from
 * mouse motion without touch.
 */
using UnityEngine;

public class MovingAcelerometro : MonoBehaviour
{
    private Rigidbody2D rb;
    public float speed;
    public bool activeMovement = false;
    // Start is called before the first frame update
    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (activeMovement)
        {
            if (Input.touchSupported)
            {
                // Tilt x near 0.5 with speed 10 gives 5 units per second; keeping the current y
                // leaves vertical motion to physics.
                rb.velocity = new Vector2(Input.acceleration.x * speed, rb.velocity.y);
            }
            else
            {
                // Uses this frame's mouse movement, so a still mouse stops sideways motion.
                rb.velocity = new Vector2(Input.GetAxis("Mouse X") * speed, rb.velocity.y);
            }
        }
    }
    private void FixedUpdate()
    {
        
    }
}
