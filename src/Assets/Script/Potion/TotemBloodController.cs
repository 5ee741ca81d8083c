using UnityEngine;

public class TotemBloodController : MonoBehaviour
{
    public float TimeToPlusBlood;
    private float timer;
    private GameObject[] Enemy;

    void Start()
    {
        Enemy = GameObject.FindGameObjectsWithTag("Enemy");
    }

    void Update()
    {
        timer += Time.deltaTime;
        PlusBloodAllEnemy();
    }

    private void PlusBloodAllEnemy()
    {
        if(timer > TimeToPlusBlood)
        {
            timer = 0;
            for(int i = 0; i < Enemy.Length;i++)
            {
                if(Enemy[i] == null)
                    continue;
                Enemy[i].GetComponent<BaseEnemyHealth>().CurrentHealth += 1;
            }
        }
    }
}
