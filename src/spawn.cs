/*
 * Every cooldown physics steps, spawns prefab1 or prefab2 at y = 16, in a lane chosen at random.
 * Start saves the Inspector value of cooldown in defcool, and it is restored after each spawn.
 */
using UnityEngine;

public class spawn : MonoBehaviour
{
    public GameObject prefab1;
    public GameObject prefab2;
    public int cooldown;
    private int defcool;
    private int posNumber1;
    private int posNumber2;
    private int objNumber;
    private float x_pos_chosen;
    void Start()
    {
        defcool = cooldown;
    }

    void FixedUpdate()
    {
         cooldown --;
         if(cooldown == 0){
             cooldown = defcool;
             posNumber1 = Random.Range(0, 2);
             posNumber2 = Random.Range(0, 2);
             objNumber = Random.Range(0, 2);
             // Two coin flips pick the lane: 1.5 or 4.5, then possibly negated, giving one of four
             // x positions.
             if(posNumber1 == 0){
                x_pos_chosen = 1.5f;
             }else{
                x_pos_chosen = 4.5f;
             }
             if(posNumber2 == 0){
                x_pos_chosen *= -1f;
             }
             if(objNumber == 0){
                    Instantiate(prefab1, new Vector3(x_pos_chosen, 16f,0), Quaternion.identity);
                }else{
                    Instantiate(prefab2, new Vector3(x_pos_chosen, 16f,0), Quaternion.identity);
                }
         }
    }
}
