using UnityEngine;
using UnityEngine.UI;

public class ShowScore : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // Rewrites the label every physics step to mirror the static score.
        GetComponent<Text>().text = TiltMove.score.ToString();
    }
}
