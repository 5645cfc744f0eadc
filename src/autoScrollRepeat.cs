/*
 * Scrolls a background piece down at the shared TiltMove.scroll speed and, once it reaches y = -8,
 * moves it back to y = 16 so it repeats.
 */
using UnityEngine;

public class autoScrollRepeat : MonoBehaviour
{
    private Transform tf;
    private Rigidbody2D rb;
    public int spd;
    void Start()
    {
        tf = GetComponent<Transform>();
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if(tf.position.y <= -8f){
            tf.position = new Vector2(tf.position.x, 16f);
        }
        rb.velocity = new Vector2 (rb.velocity.x,-TiltMove.scroll);
    }
}
