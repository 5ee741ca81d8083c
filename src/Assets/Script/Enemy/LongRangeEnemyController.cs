/*
 * Drives a ranged enemy that eases toward a point in front of the tower, stops within a random
 * radius and then fires on a cooldown. Subclasses override ControlShooting or
 * SpawnObjectAttackTower and share the protected target, radiusAttack and timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LongRangeEnemyController : MonoBehaviour
{
    [Header("Enemy Atributes")]
    public float Damage;
    public float MoveSpeed;
    public float CoolDown;
    public GameObject Arrow;
    public Transform ShootPosition;

    private Animator animator;
    private bool isAttack;

    protected Vector3 target;
    protected float radiusAttack;
    protected float timer;

    public float RadiusAttackMin = 6f;
    public float RadiusAttackMax = 9f;

    void Start()
    {
        animator = GetComponent<Animator>();

        Vector3 tower = GameObject.Find("TOWER").GetComponent<Transform>().position;
        // Only the height is random, in [-3.5, -2], so enemies spread vertically while heading to
        // the tower's x.
        target = new Vector3(tower.x,Random.Range(-3.5f,-2f),tower.z);

        radiusAttack = Random.Range(RadiusAttackMin, RadiusAttackMax);
        // The PlayerPrefs key is the raw object name and the value is the name without "(Clone)"
        // plus max health and damage, e.g. "Foo(Clone)" maps to "Foo 10 2".
        string name = gameObject.name.Replace("(Clone)", string.Empty); 
        PlayerPrefs.SetString(gameObject.name,name + " " + gameObject.GetComponent<BaseEnemyHealth>().MaxHealth + " " + Damage);
    }

    void Update()
    {
        if(!UIManager.Instance.isPause)
        {
            ControlShooting();
            PlayAimationMove();
            SetOrderInLayerEnemy();
        }
    }

    public void Move()
    {
        // Lerp by MoveSpeed * deltaTime covers a fraction of the remaining distance each frame,
        // e.g. 0.5 * 0.02 = 1%, so movement slows near the target.
        transform.position = Vector3.Lerp(transform.position, target, MoveSpeed * Time.deltaTime);
    }

    public void PlayAnimationAttackTower()
    {
      animator.Play("Attack");  
    }

    public void PlayAnimationSkill()
    {
      animator.Play("Skill");  
    }

    public void PlayAimationMove()
    {
        if(Vector3.Distance(transform.position,target) <= radiusAttack)
        {
            animator.SetBool("Move",false);
        }
        else
        {
            animator.SetBool("Move",true);
        }
    }

    public virtual void ControlShooting()
    {
        if(Vector3.Distance(transform.position,target) <= radiusAttack)
        {
            // The timer runs only while in range, so the first shot comes CoolDown seconds after
            // arriving.
            timer += Time.deltaTime;
            if(timer > CoolDown)
            {
                timer = 0;
                PlayAnimationAttackTower();
                StartCoroutine(SpawnObjectAttackTower());
            }
        }
        else
        {
            Move();
        }
    }

    public virtual IEnumerator SpawnObjectAttackTower()
    {
        yield return new WaitForSeconds(0.8f);

        Instantiate(Arrow,ShootPosition.position,ShootPosition.rotation);

    }

    private void SetOrderInLayerEnemy()
    {
        // A larger |y| gives a higher sorting order, e.g. y = -3.2 gives 320, so lower enemies
        // draw in front.
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = (int)(Mathf.Abs(transform.position.y) * 100);
    }
}
