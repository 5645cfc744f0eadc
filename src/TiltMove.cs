/*
 * Steers the player sideways from device tilt and holds static state read by other scripts:
 * backward and scroll set world speed, alive gates play, and score counts physics steps survived.
 * Update samples tilt and FixedUpdate applies it. Collisions change speeds or end the run.
 */
using UnityEngine;

public class TiltMove : MonoBehaviour
{
    private Rigidbody2D rb;
    private SpriteRenderer sr;
    private Transform tf;
    public float spd = 20f;
    private float dir = 0f;
    public static int backward = 10;
    public static int scroll = 10;
    public static bool alive = true;
    public static int score = 0;
    private int timer = 1000;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
        tf = GetComponent<Transform>();
    }

    // Update is called once per fram
    void Update(){
        dir = Input.acceleration.x*spd;
    }
    void FixedUpdate()
    {
        if(alive){
            rb.velocity = new Vector2(dir, 0);
            tf.rotation = new Quaternion(tf.rotation.x,tf.rotation.y,-1*Input.acceleration.x/4f,tf.rotation.w);
            score ++;
            timer--;
            // Every 1000 live physics steps, both speeds rise by one and the countdown restarts.
            if(timer == 0){
                backward ++;
                scroll ++;
                timer = 1000;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D col){
        if(col.gameObject.tag == "Obstacle"){
            backward -= 2;
            scroll -= 2;
        }
        if(col.gameObject.tag == "Booster"){
            scroll ++;
            backward ++;
        }
        if(col.gameObject.tag == "Opponent"){
            alive = false;
            Destroy(GetComponent<SpriteRenderer>(),0f);
        }
    }
}
