/*
 * Sends an enemy arrow toward the TOWER object's x at the arrow's own starting height. When it
 * hits a Tower-tagged collider, it damages the tower if the tower still has health, and is
 * destroyed either way.
 */
using UnityEngine;

public class EnemyArrowController : MonoBehaviour
{
    public float Speed;
    public int Damage;
    private Vector3 target;

    // Use this for initialization
    void Start()
    {
        Vector3 tower = GameObject.Find("TOWER").transform.position;
        target = new Vector3(tower.x, transform.position.y, 0);
    }

    // Update is called once per frame
    void Update()
    {
        Move();
    }

    void Move()
    {
        // Each frame covers the fraction Speed*deltaTime of the remaining distance, so the arrow
        // slows as it nears; at t = 0.1 from 10 units away it is 9, then 8.1 units off, and the
        // hit comes from the trigger.
        transform.position = Vector3.Lerp(transform.position, target, Speed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Tower")
        {
            if (col.gameObject.GetComponent<TowerHealth>().CurrentHealth > 0)
            {
                col.gameObject.GetComponent<TowerHealth>().TakeDamage(Damage);
            }
            Destroy(gameObject);
        }
    }
}
