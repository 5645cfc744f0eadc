/*
 * While the player is alive, spawns one prefab copy at this position every physics step.
 */
using UnityEngine;

public class generateWheelMarks : MonoBehaviour
{
    public GameObject prefab;
    private Transform tf;
    void Start()
    {
        tf = GetComponent<Transform>();
    }

    void FixedUpdate()
    {
        if(TiltMove.alive == true){
        Instantiate(prefab, new Vector3(tf.position.x, tf.position.y, 0), Quaternion.identity);
        }
    }
}
