/*
 * Flies the object forward along its local z axis at 65 units per second until it is within 5
 * units of TargetDie, easing Time.timeScale back toward 1 on the way; on arrival, any slowed time
 * is set to 0.5.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    Transform myTransform;
    public Transform TargetDie;
    // Use this for initialization
    void Start()
    {
        myTransform = transform;        
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(myTransform.position, TargetDie.position) > 5)
        {
            myTransform.Translate(new Vector3(0, 0, 1) * 65 * Time.deltaTime);
            if (Time.timeScale < 1)
            {
                // A fixed step per frame, so the scale can pass 1 slightly, e.g. 0.995 becomes
                // 1.0025.
                Time.timeScale += 0.0075f;
            }
        }
        else
        {
            if (Time.timeScale < 1)
            {
                Time.timeScale = 0.5f;
            }
        }
    }
}
