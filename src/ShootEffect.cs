/*
 * Destroys its object after five physics steps, making a brief effect.
 */
using UnityEngine;

public class ShootEffect : MonoBehaviour
{
    private int frame;

    private void FixedUpdate()
    {
        frame++;
        if(frame >= 5)
        {
            Destroy(gameObject);
        }
    }
}
