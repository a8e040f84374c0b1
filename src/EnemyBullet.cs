/*
 * Holds a bullet's damage; Death removes its object from the scene.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    public int dmg;

    public void Death()
    {
        Destroy(gameObject);
    }
}
