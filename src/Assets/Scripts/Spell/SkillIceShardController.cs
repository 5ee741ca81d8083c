/*
 * A cooldown-gated spell that drops an ice shard at a street point chosen by touch, through
 * RecallIceShard, or by the mouse plus the T key. It then plays a timed sequence at that same
 * point: the shard, a stone particle effect after 3 seconds, and an explosion with sound and
 * camera shake half a second later. The target field is shared between the cast methods and
 * SpawnIceShard, which reads it at each step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillIceShardController : MonoBehaviour
{
    public float CoolDown;

    public GameObject IceShardObj;

    public GameObject IceStoneEffectParticle;

    public GameObject IceShardExplosion;

    private float timer;

    private Vector3 target;


    const float limitUpStreet = -0.6f;

    const float limitDownStreet = -4.5f;

    // Use this for initialization
    void Start()
    {
        timer = CoolDown;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        ShowHideSkillIceShard();

        RecallIceShardByKey();
    }

    public void RecallIceShard()
    {
        Vector3 touchPosition = GameManager.Instance.touchPosition;

        // For example, with this object at x = 5, a touch at (2, -3) is accepted, while (2, -0.6)
        // sits on the upper edge and is rejected.
        if (touchPosition.x <= transform.position.x &&
            touchPosition.y < limitUpStreet && touchPosition.y > limitDownStreet &&
            UIManager.Instance.isPause == false &&
            GameManager.Instance.IsFight == true &&
            GameManager.Instance.isVictory == false &&
            timer > CoolDown &&
            GameManager.Instance.isTowerFall() == false)
        {
            AudioManager.Instance.PlaySpellIceShardAudio();

            timer = 0;

            target = touchPosition;
            target.z = 0;

            StartCoroutine(SpawnIceShard());
        }
    }

    void RecallIceShardByKey()
    {
        Vector3 clickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        // Unlike the touch path, the tower check here happens only after T is pressed.
        if (clickPosition.x <= transform.position.x &&
            clickPosition.y < limitUpStreet && clickPosition.y > limitDownStreet &&
            UIManager.Instance.isPause == false &&
            GameManager.Instance.IsFight == true &&
            GameManager.Instance.isVictory == false &&
            timer > CoolDown)
        {
            if (Input.GetKeyDown(KeyCode.T))
            {
                if (GameManager.Instance.isTowerFall() == false)
                {
                    AudioManager.Instance.PlaySpellIceShardAudio();

                    timer = 0;

                    target = clickPosition;
                    target.z = 0;

                    StartCoroutine(SpawnIceShard());
                }
            }
        }
    }

    void ShowHideSkillIceShard()
    {
        if (timer > CoolDown)
        {
            if (UIManager.Instance.isPause == false)
            {
                UIManager.Instance.ShowButtonSkillIceShard();
            }
        }

        if (timer < CoolDown)
        {
            UIManager.Instance.HideButtonSkillIceShard();
        }
    }

    IEnumerator SpawnIceShard()
    {
        GameObject IceShardObjClone = Instantiate(IceShardObj, target, transform.rotation);
        // The shard lives 4 seconds. It is still present when the stone effect appears at 3
        // seconds and the explosion at 3.5 seconds, and it disappears half a second after the
        // explosion.
        Destroy(IceShardObjClone, 4.0f);

        // Each later Instantiate reads the target field again, so no new cast may change it within
        // these 3.5 seconds. The cooldown reset keeps this true only if CoolDown is at least 3.5.
        yield return new WaitForSeconds(3.0f);

        GameObject IceStoneEffectParticleClone = Instantiate(IceStoneEffectParticle, target, transform.rotation);
        Destroy(IceStoneEffectParticleClone, 2.0f);

        yield return new WaitForSeconds(0.5f);

        GameObject IceShardExplosionClone = Instantiate(IceShardExplosion, target, transform.rotation);
        Destroy(IceShardExplosionClone, 1.0f);

        AudioManager.Instance.PlaySpellIceShardExplosionAudio();

        // The shake starts with the explosion, 3.5 seconds after the cast, not when the spell is
        // cast.
        Camera.main.GetComponent<CameraShakeController>().shakeDuration = 0.3f;

    }
}
