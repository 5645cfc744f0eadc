/*
 * Drives a randomly colored rival whose vertical speed is its own speed minus the shared
 * TiltMove.backward. Trigger contacts change that speed or remove the rival.
 */
using UnityEngine;

public class Opponent : MonoBehaviour
{
    private int velocity;
    private Rigidbody2D rb;
    private SpriteRenderer sr;
    private int vely;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // Integer Random.Range excludes its upper bound, so the speed is 4 to 9.
        velocity = Random.Range(4, 10);
        sr = GetComponent<SpriteRenderer>();
        sr.color = Random.ColorHSV(0f, 1f, 1f, 1f, 0.5f, 1f);

    }

    void FixedUpdate()
    {
        // With speed 6 and backward 10 this gives -4, so the rival drifts down.
        vely = velocity - TiltMove.backward;
        rb.velocity = new Vector2 (rb.velocity.x,vely);
        if(transform.position.y <= -16f){
            Destroy(gameObject,0f);
        }
    }
    void OnTriggerEnter2D(Collider2D col){
        if(col.gameObject.tag == "Obstacle"){
            velocity -= 1;
        }
        if(col.gameObject.tag == "Booster"){
            velocity += 2;
        }
        if(col.gameObject.tag == "Opponent"){
            Destroy(gameObject,0f);
        }
        if(col.gameObject.tag == "Player"){
            if(TiltMove.alive){
                Destroy(gameObject,0f);
            }
        }
    }
}
