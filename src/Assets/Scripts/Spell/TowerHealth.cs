/*
 * Tracks the tower's health, mirrors it on the UI slider and runs the defeat sequence. When damage
 * brings health to zero or below, the player is replaced by a falling body, ten explosions play
 * over the tower, the screen fades and the GamePlay scene reloads. Max health comes from
 * PlayerPrefs, or 100 when the key is absent. TakeDamage ignores hits once health is zero, so
 * damage starts Die only once. A CannonBall trigger here only plays an explosion sound and effect,
 * since health changes only in TakeDamage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TowerHealth : MonoBehaviour
{
    public int MaxHealth;

    public int CurrentHealth;

    public GameObject FX_Explosion, FX_TowerFallIn;

    public GameObject PlayerObject;

    public GameObject PlayerDieObject;

    public ParticleSystem particlePlusBlood;


    void Start()
    {
        MaxHealth = PlayerPrefs.GetInt("TowerHealth");

        // Unlike the spell damage values, the default of 100 is not written back to PlayerPrefs.
        if (MaxHealth == 0)
        {
            MaxHealth = 100;
        }

        CurrentHealth = MaxHealth;

        UIManager.Instance.UpdateSliderHealth(CurrentHealth,MaxHealth);
    }

    public void TakeDamage(int _damage)
    {
        if (CurrentHealth > 0)
        {
            // Example: with MaxHealth 100 and CurrentHealth 5, a hit of 20 gives -15. That value
            // is clamped to 0 below and calls Die, and the slider is updated both before and after
            // the clamp.
            CurrentHealth -= _damage;     
            UIManager.Instance.UpdateSliderHealth(CurrentHealth, MaxHealth);

            // A blink starts on every hit, so rapid hits run several blink coroutines that overlap
            // on the same sprites.
            StartCoroutine(CoPlayEffectBlink());

            if (CurrentHealth <= 0)
            {
                CurrentHealth = 0;

                UIManager.Instance.UpdateSliderHealth(CurrentHealth, MaxHealth);

                Die();
            }
        }
    }

    public void Die()
    {

        AudioManager.Instance.PlayAudioDefeat();
       
        StartCoroutine(PlayEffectPlayerDie());

        StartCoroutine(CoPlayEffectTowerFallIn());
    }

    IEnumerator CoPlayEffectTowerFallIn()
    {
        // The 10 second shake covers the ten iterations of 0.7 seconds each, 7 seconds in total.
        Camera.main.GetComponent<CameraShakeController>().shakeDuration = 10.0f;

        for (int i = 0; i < 10; i++)
        {
            AudioManager.Instance.PlayExplosionAudio();

            Vector3 randomPos = transform.position;
            // x and y replace the tower's own position while z is kept. Range(-0.5f, -2.0f) yields
            // y values between -2.0 and -0.5.
            randomPos.x = UnityEngine.Random.Range(6.0f, 8.0f);
            randomPos.y = UnityEngine.Random.Range(-0.5f, -2.0f);

            GameObject FX_ExplosionClone = Instantiate(FX_Explosion, randomPos, transform.rotation);
            Destroy(FX_ExplosionClone, 1.0f);

            yield return new WaitForSeconds(0.2f);

            GameObject FX_TowerFallInClone = Instantiate(FX_TowerFallIn, randomPos, transform.rotation);
            Destroy(FX_TowerFallInClone, 1.0f);

            yield return new WaitForSeconds(0.5f);
        }

        // The fade is started as its own coroutine on this component, so it runs alongside the
        // waits below.
        StartCoroutine(UIManager.Instance.PlayEffectFadeOut());

        // Two one-second waits give the fade two seconds before the music switches and the scene
        // reloads.
        yield return new WaitForSeconds(1.0f);

        yield return new WaitForSeconds(1.0f);

        AudioManager.Instance.PlayMenuMusic();

        SceneManager.LoadScene("GamePlay");
    }

    IEnumerator CoPlayEffectBlink()
    {
        // i runs from 0 to 3, giving four red and white cycles of 0.2 seconds each, 0.8 seconds in
        // total. The tower needs at least three children that carry a SpriteRenderer.
        for (int i = 0; i <= 3; i++)
        {
            yield return new WaitForSeconds(0.1f);

            transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
            transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
            transform.GetChild(2).GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);

            yield return new WaitForSeconds(0.1f);

            transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            transform.GetChild(2).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
    }

    void SpawnEffectExplosion()
    {
        GameObject FX_ExplosionClone = Instantiate(FX_Explosion, transform.position, transform.rotation);
        Destroy(FX_ExplosionClone, 1.0f);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "CannonBall")
        {
            AudioManager.Instance.PlayExplosionAudio();
            SpawnEffectExplosion();
        }
    }

    IEnumerator PlayEffectPlayerDie()
    {
        // The live player is hidden, and a separate die object is spawned at its position and
        // pushed left at 7 units per second.
        PlayerObject.SetActive(false);

        GameObject PlayerDieObjectClone = Instantiate(PlayerDieObject, PlayerObject.transform.position, transform.rotation);

        PlayerDieObjectClone.GetComponent<Rigidbody2D>().velocity = new Vector3(-7, 0, 0);

        yield return new WaitForSeconds(1.0f);

        // After one second, gravity and velocity are cleared so the body stays where it came to
        // rest.
        PlayerDieObjectClone.GetComponent<Rigidbody2D>().gravityScale = 0.0f;
        PlayerDieObjectClone.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);

        // The sorting order grows with distance below y = 0, so lower bodies draw in front; for
        // example, y = -2.5 gives 250.
        PlayerDieObjectClone.GetComponent<SpriteRenderer>().sortingOrder = (int)(Mathf.Abs(PlayerDieObjectClone.transform.position.y) * 100);
    }

    public void PlayParticlePlusBlood()
    {
        particlePlusBlood.Play();
    }

    public void OnClickButtonShowVideoAds()
    {
    }
}
