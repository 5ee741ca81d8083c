/*
 * A cooldown-gated spell that places a frigid blast object at a chosen point on the street. It is
 * cast either by a UI call to ShootFrigidBlast, using GameManager's touch position, or by the W
 * key, using the current mouse position. Each cast resets timer to zero, and
 * ShowHideSkillFrigidBlast shows or hides the UI button every frame according to whether timer has
 * passed CoolDown. Each blast clone lives for two seconds.
 */
using UnityEngine;

public class SkillFrigidBlast : MonoBehaviour
{
    public float CoolDown;

    public GameObject FrigidBlastObj;

    private float timer;

    private Vector3 target;

    /// <summary>
    /// The street band is the open interval -4.5 &lt; y &lt; -0.6; points exactly on either edge
    /// are rejected.
    /// </summary>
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

        ShowHideSkillFrigidBlast();

        ShootFrigidBlastByKey();
    }

    public void ShootFrigidBlast()
    {
        Vector3 touchPosition = GameManager.Instance.touchPosition;

        // The point must also be at or left of this object's x. For example, with this object at x
        // = 5, a touch at (3, -2) passes, while (6, -2) fails on x and (3, 0) fails on the band.
        if (touchPosition.x <= transform.position.x &&
            touchPosition.y < limitUpStreet && touchPosition.y > limitDownStreet &&
            UIManager.Instance.isPause == false &&
            GameManager.Instance.IsFight == true &&
            GameManager.Instance.isVictory == false &&
            timer > CoolDown &&
            GameManager.Instance.isTowerFall() == false)
        {
            AudioManager.Instance.PlaySpellFrigidBlastAudio();

            timer = 0;

            target = touchPosition;
            // z is set to zero so the clone sits on the z = 0 plane, whatever depth the input
            // point carried.
            target.z = 0;

            GameObject FrigidBlastObjClone = Instantiate(FrigidBlastObj, target, transform.rotation);

            Destroy(FrigidBlastObjClone, 2.0f);
        }
    }

    void ShootFrigidBlastByKey()
    {
        // The mouse position is converted every frame before the key is checked. The tower check
        // is only made after W is pressed.
        Vector3 clickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (clickPosition.x <= transform.position.x &&
            clickPosition.y < limitUpStreet && clickPosition.y > limitDownStreet &&
            UIManager.Instance.isPause == false &&
            GameManager.Instance.IsFight == true &&
            GameManager.Instance.isVictory == false &&
            timer > CoolDown)
        {
            if (Input.GetKeyDown(KeyCode.W))
            {
                if (GameManager.Instance.isTowerFall() == false)
                {
                    AudioManager.Instance.PlaySpellFrigidBlastAudio();

                    timer = 0;

                    target = clickPosition;
                    target.z = 0;

                    GameObject FrigidBlastObjClone = Instantiate(FrigidBlastObj, target, transform.rotation);

                    Destroy(FrigidBlastObjClone, 2.0f);
                }
            }
        }
    }

    void ShowHideSkillFrigidBlast()
    {
        if (timer > CoolDown)
        {
            if (UIManager.Instance.isPause == false)
            {
                UIManager.Instance.ShowButtonSkillFrigidBlast();
            }
        }

        // While timer is below CoolDown the button is hidden even when paused; only the show
        // branch checks for pause.
        if (timer < CoolDown)
        {
            UIManager.Instance.HideButtonSkillFrigidBlast();
        }
    }
}
