/*
 * Moves an object down at the shared TiltMove.scroll speed and destroys it once it reaches y =
 * -12. When isFragile is set, touching the player or an opponent also destroys it.
 */
using UnityEngine;

public class goDownAndTerminate : MonoBehaviour
{
    private Transform tf;
    private Rigidbody2D rb;
    public bool isFragile;
    public int spd = 10;
    void Start()
    {
        tf = GetComponent<Transform>();
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if(tf.position.y <= -12f){
            Destroy(gameObject,0f);
        }
        rb.velocity = new Vector2 (rb.velocity.x,-TiltMove.scroll);
    }
    void OnTriggerEnter2D(Collider2D col){
        if(col.gameObject.tag == "Player"){
            if(isFragile == true){
                Destroy(gameObject,0f);
            }
        }else if(col.gameObject.tag == "Opponent"){
            if(isFragile == true){
                Destroy(gameObject,0f);
            }
        }
    }
}
