/*
 * A cooldown-gated spell cast at a street point chosen by touch, through RecallSkillHellFire, or
 * by the mouse plus the Y key. It places a hell fire object there, then throws four bombs that
 * explode two seconds later. A cast resets timer and stores the point in the target field, which
 * SpawnHellFire reads after its first 0.2 second wait. target must therefore not change before
 * then, which the cooldown reset ensures as long as CoolDown is at least 0.2. The explosions shake
 * the camera for 0.4 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillHellFireController : MonoBehaviour
{
    public float CoolDown;

    public GameObject HellFireObj;

    public GameObject HellFireBombObj;

    public GameObject FX_Explosion;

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

        ShowHideSkillHellFire();

        RecallSkillHellFireByKey();
    }

    public void RecallSkillHellFire()
    {
        Vector3 touchPosition = GameManager.Instance.touchPosition;

        // The point must be at or left of this object's x and strictly inside -4.5 < y < -0.6; the
        // remaining checks gate on game state and the cooldown.
        if (touchPosition.x <= transform.position.x &&
            touchPosition.y < limitUpStreet && touchPosition.y > limitDownStreet &&
            UIManager.Instance.isPause == false &&
            GameManager.Instance.IsFight == true &&
            GameManager.Instance.isVictory == false &&
            timer > CoolDown &&
            GameManager.Instance.isTowerFall() == false)
        {
            AudioManager.Instance.PlayAudioSpellFireHell();

            timer = 0;

            target = touchPosition;
            target.z = 0;

            StartCoroutine(SpawnHellFire());
        }
    }

    void RecallSkillHellFireByKey()
    {
        Vector3 clickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (clickPosition.x <= transform.position.x &&
            clickPosition.y < limitUpStreet && clickPosition.y > limitDownStreet &&
            UIManager.Instance.isPause == false &&
            GameManager.Instance.IsFight == true &&
            GameManager.Instance.isVictory == false &&
            timer > CoolDown)
        {
            // Unlike the touch path, this path checks the tower state only after Y is pressed.
            if (Input.GetKeyDown(KeyCode.Y))
            {
                if (GameManager.Instance.isTowerFall() == false)
                {
                    AudioManager.Instance.PlayAudioSpellFireHell();

                    timer = 0;

                    target = clickPosition;
                    target.z = 0;

                    StartCoroutine(SpawnHellFire());

                }
            }
        }
    }

    void ShowHideSkillHellFire()
    {
        // When timer equals CoolDown exactly, neither branch runs. A paused game keeps a hidden
        // button hidden.
        if (timer > CoolDown)
        {
            if (UIManager.Instance.isPause == false)
            {
                UIManager.Instance.ShowButtonSkillHellFire();
            }
        }

        if (timer < CoolDown)
        {
            UIManager.Instance.HideButtonSkillHellFire();
        }
    }

    IEnumerator SpawnHellFire()
    {
        // Incremented before each use, so the four bombs get x velocities of -2, -1, 0 and 1 with
        // an upward speed of 10, a spread that leans one step to the left.
        int distanceBetweenFireBomb = -3;

        GameObject[] HellFireBombClone = new GameObject[4];

        GameObject HellFireObjClone = Instantiate(HellFireObj, target, transform.rotation);
        Destroy(HellFireObjClone, 2.0f);

        // The hell fire object appears first; the bombs follow 0.2 seconds later from the same
        // point.
        yield return new WaitForSeconds(0.2f);

        for (var i = 0; i < 4; i++)
        {
            distanceBetweenFireBomb += 1;

            HellFireBombClone[i] = Instantiate(HellFireBombObj, target, transform.rotation);
            HellFireBombClone[i].GetComponent<Rigidbody2D>().velocity = new Vector2(distanceBetweenFireBomb, 10);
        }

        // After two seconds each bomb is swapped for an explosion at wherever physics has carried
        // it. The bombs are never destroyed anywhere else.
        yield return new WaitForSeconds(2.0f);

        for (var i = 0; i < 4; i++)
        {
            // The sound plays four times in the same frame, once per bomb.
            AudioManager.Instance.PlaySpellFireBallExplosionAudio();

            GameObject FX_ExplosionClone = Instantiate(FX_Explosion, HellFireBombClone[i].transform.position, transform.rotation);
            Destroy(FX_ExplosionClone, 1.0f);

            Destroy(HellFireBombClone[i]);
        }

        Camera.main.GetComponent<CameraShakeController>().shakeDuration = 0.4f;
    }
}
