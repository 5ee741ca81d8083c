/*
 * Boss that revives instead of dying while it has baby golems left: death hides the body, raises a
 * ground wall and launches boulders that hatch into baby golems. FixedUpdate then waits until none
 * remain in the scene and restores full health. Each hatch takes one from MaxBabyGolem, so once
 * the pool is spent the next death removes the boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoneGolemBossHealth : BaseEnemyHealth
{
    public GameObject FX_StoneDieParticles;
    public GameObject WallGround;
    public GameObject GolemBoulder;
    public GameObject BabyGolem;
    public int MaxBabyGolem;
    public int CurrentBabyGolem;
    public bool isUseSkill;

    void FixedUpdate()
    {
        RevivalStoneGolemBoss();   
    }

    public override void EnemyDie()
    {
        base.EnemyDie();
        // Snapshot of the remaining pool; the spawn loops and the revival check read this copy.
        CurrentBabyGolem = MaxBabyGolem;
        GetComponent<LongRangeEnemyController>().enabled = false;
        StartCoroutine(CoSpawnEffectStoneEnemyDie());
        StartCoroutine(CoSpawnBabyGolem());
    }
    
    private IEnumerator CoSpawnEffectStoneEnemyDie()
    {
        yield return new WaitForSeconds(0.9f);
        WallGround.SetActive(true);
        // Alpha 0 hides the body while keeping the object and its coroutines alive.
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);

        GameObject EffectStoneEnemyDie = Instantiate(FX_StoneDieParticles,Body.position,Body.rotation);
        Destroy(EffectStoneEnemyDie,1f);       
    }

    private IEnumerator CoSpawnBabyGolem()
    {
       yield return new WaitForSeconds(0.5f);

       GameObject[] GolemBoulderClone = new GameObject[5];

       AudioManager.Instance.PlayAudioStoneGolemBreak();

       for(int i = 0; i < CurrentBabyGolem;i++)
       {
            GolemBoulderClone[i] = Instantiate(GolemBoulder,Body.position,Body.rotation);
            GolemBoulderClone[i].GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(2f,5f),7);
       }

       yield return new WaitForSeconds(1.5f);

       for(int i = 0; i < CurrentBabyGolem;i++)
       {
            Instantiate(BabyGolem,GolemBoulderClone[i].transform.position,transform.rotation);

            Destroy(GolemBoulderClone[i]);
            // Counts down the pool. With MaxBabyGolem at 3, three spawn now and 0 remain, so
            // revival sets CurrentBabyGolem to 0 and the next death ends the fight.
            MaxBabyGolem--;
       }

       yield return new WaitForSeconds(0.5f);

       // Set only after the babies exist, so the revival check cannot see an empty scene before
       // they spawn.
       isUseSkill = true;
    }

    private void RevivalStoneGolemBoss()
    {
        if(isUseSkill)
        {
            // Polled each physics step; revival waits until no BabyGolemController remains.
            if(FindObjectOfType<BabyGolemController>() == null)
            {
                if(CurrentBabyGolem <= 0)
                {
                    PlayerPrefs.SetString("Achievement7","Destroy the Rock Elemental before he or his Rock Babies damage your Tower");
                    Destroy(gameObject);
                }

                HPBar.SetActive(true);
                HPBackground.SetActive(true);
                HPBar.transform.localScale = new Vector3(1,1,1);

                isUseSkill = false;
                WallGround.SetActive(false);

                gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
                gameObject.GetComponent<Animator>().Play("Revival");
                gameObject.GetComponent<LongRangeEnemyController>().enabled = true;
                CurrentHealth = MaxHealth;
                CurrentBabyGolem = MaxBabyGolem;
            }

        }
    }
}
