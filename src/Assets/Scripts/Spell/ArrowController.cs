/*
 * Moves the player's arrow left by Speed units each frame. When it touches an Enemy or Boss that
 * still has health, it deals Damage once and destroys itself. Damage comes from the ArrowDamage
 * preference, and a missing or zero value becomes 3, which is then saved.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour
{
    public float Speed;
    public int Damage;
    public const int defaultDamage = 3;

    // Use this for initialization
    void Start()
    {
        Damage = PlayerPrefs.GetInt("ArrowDamage");
        if (Damage == 0)
        {
            Damage = defaultDamage;
            PlayerPrefs.SetInt("ArrowDamage", Damage);
        }
    }

    // Update is called once per frame
    void Update()
    {
        Move();
    }

    void Move()
    {
        // Speed is not multiplied by Time.deltaTime, so it counts per frame and the arrow's pace
        // follows the frame rate.
        transform.Translate(Vector3.left * Speed);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Boss")
        {
            int enemyOldHealth = col.gameObject.GetComponent<BaseEnemyHealth>().CurrentHealth;
            // An enemy already at 0 health lets the arrow fly on instead of absorbing it.
            if (enemyOldHealth > 0)
            {
                col.gameObject.GetComponent<BaseEnemyHealth>().TakeDamage(Damage);
                Destroy(gameObject);
            }
        }
    }
}
