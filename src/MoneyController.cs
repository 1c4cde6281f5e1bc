/*
 * Makes a Rigidbody2D fall at constant speed while spinning, then removes it after five seconds.
 */
using UnityEngine;

public class MoneyController : MonoBehaviour
{
    private Rigidbody2D rb;
    public float speed;
    public float positionX;

    // Start is called before the first frame update
    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    private void Update()
    {
        rb.velocity = new Vector2(0, -speed);
        // One degree per frame, so spin speed follows frame rate.
        transform.Rotate(new Vector3(0f, 0f, 1f));
        // Repeated calls still end about five seconds after the first.
        Destroy(gameObject, 5f);
    }
}
