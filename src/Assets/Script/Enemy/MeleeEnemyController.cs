/*
 * Moves a melee enemy toward the tower until its trigger touches a "Tower"-tagged collider, then
 * hits the tower on a cooldown while they overlap. isTower is set and cleared by trigger enter and
 * exit, and it gates both movement and the damage path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeleeEnemyController : MonoBehaviour
{
    public float MeleeEnemySpeed;
    public float CoolDown;
    public int Damage;
    public GameObject FX_Hit; 
    public Transform HitPosition;

    private Vector3 target;
    private Animator animator;
    private bool isTower;
    private float timer;


    void Start()
    {
        animator = GetComponent<Animator>();
        
        Vector3 tower = GameObject.Find("TOWER").GetComponent<Transform>().position;
        target = new Vector3(tower.x, Random.Range(-3.5f, -2f), tower.z);

        string name = gameObject.name.Replace("(Clone)", string.Empty);
        // Same PlayerPrefs record as the ranged controller: the key is the raw name, and the value
        // is the cleaned name, max health and damage.
        PlayerPrefs.SetString(gameObject.name, name + " " + gameObject.GetComponent<BaseEnemyHealth>().MaxHealth + " " + Damage);
    }

    void Update()
    {
        if (!UIManager.Instance.isPause)
        {
            // The timer also advances during the approach, so an enemy that arrives after CoolDown
            // has passed strikes on its first overlap step.
            timer += Time.deltaTime;
            Move();
            PlayAnimationEnemyMove();
            SetOrderInLayerEnemy();
        }
    }

    public void Move()
    {
        if(!isTower)
        {
            transform.position = Vector3.Lerp(transform.position,target,MeleeEnemySpeed * Time.deltaTime);
        }
    }

    private void OnTriggerEnter2D(Collider2D col) 
    {
        if(col.gameObject.tag == "Tower")
        {
            isTower = true;
        }
    }

    private void OnTriggerStay2D(Collider2D col) 
    {
        if(col.gameObject.tag == "Tower")
        {
            // Runs every physics step while overlapping; the cooldown check in TakeDamageTower
            // limits this to one hit per CoolDown.
            TakeDamageTower(col.gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D col) 
    {
         if(col.gameObject.tag == "Tower")
        {
            isTower = false;
        }
       
    }

    public void PlayAnimationEnemyMove()
    {
        if(isTower)
        {
            animator.SetBool("Move",false);
        }
        else
        {
            animator.SetBool("Move",true);
        }
    }

    public void PlayAnimationAttackTower()
    {
        animator.Play("Attack");
    }

    public void TakeDamageTower(GameObject _tower)
    {
        if(isTower)
        {
            if(timer > CoolDown)
            {
                // Skips the hit once the tower's health reaches zero, so no sound, animation or
                // effect plays on a fallen tower.
                if(_tower.GetComponent<TowerHealth>().CurrentHealth > 0)
                {
                    AudioManager.Instance.PlayFleshAudio();
                    timer = 0f;
                    _tower.GetComponent<TowerHealth>().TakeDamage(Damage);
                    PlayAnimationAttackTower();
                    StartCoroutine(CoPlayEffectHit());
                }
            }
        }
    }

    private IEnumerator CoPlayEffectHit()
    {
        // The hit effect appears 0.5 seconds after the attack starts and is removed one second
        // after it spawns.
        yield return new WaitForSeconds(0.5f);
        GameObject FX_HitClone = Instantiate(FX_Hit,HitPosition.position,HitPosition.rotation);
        Destroy(FX_HitClone, 1f);
    }

    private void SetOrderInLayerEnemy()
    {
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = (int)(Mathf.Abs(transform.position.y) * 100);
    }
}
