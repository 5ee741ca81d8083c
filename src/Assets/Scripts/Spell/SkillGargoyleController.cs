/*
 * A cooldown-gated spell that summons a gargoyle at SpawnGargoylePosition and tells it the x at
 * which to drop its bombs. That x comes from GameManager's touch position through RecallGargoyle,
 * or from the mouse when U is pressed. The chosen point must lie within the street band and at or
 * left of this object, and only its x is passed on. Update advances timer, refreshes the skill
 * button, then checks the key. The gargoyle is destroyed after five seconds whether or not it
 * reached its target.
 */
using UnityEngine;

public class SkillGargoyleController : MonoBehaviour {

    public float CoolDown;

    public GameObject GargoyleObj;

    public Transform SpawnGargoylePosition;

    private float timer;

    private Vector3 target;

    /// <summary>
    /// These bounds form the open interval -4.5 &lt; y &lt; -0.6 for the chosen point; the gargoyle
    /// itself always flies at its spawn height.
    /// </summary>
    const float limitUpStreet = -0.6f;

    const float limitDownStreet = -4.5f;

    // Use this for initialization
    void Start () {
        timer = CoolDown;
    }
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;

        ShowHideSkill();

        RecallGargoyleByKey();
	}

    public void RecallGargoyle()
    {
        Vector3 touchPosition = GameManager.Instance.touchPosition;

        if (touchPosition.x <= transform.position.x &&
            touchPosition.y < limitUpStreet && touchPosition.y > limitDownStreet &&
            UIManager.Instance.isPause == false &&
            GameManager.Instance.IsFight == true &&
            GameManager.Instance.isVictory == false &&
            timer > CoolDown &&
            GameManager.Instance.isTowerFall() == false)
        {
            AudioManager.Instance.PlaySpellGargoyleAudio();

            timer = 0;

            target = touchPosition;
            target.z = 0;
            // y is set to zero because GargoyleController compares only x.
            target.y = 0;

            GameObject GargoyleObjClone = Instantiate(GargoyleObj, SpawnGargoylePosition.position, transform.rotation);
            Destroy(GargoyleObjClone, 5.0f);

            // The drop position is this target x, not the spawn point. A target to the right of
            // the spawn x makes the gargoyle drop its bombs on the first frame it passes the
            // check.
            GargoyleObjClone.GetComponent<GargoyleController>().SetTarget(target);

        }
    }

    void RecallGargoyleByKey()
    {
        Vector3 clickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (clickPosition.x <= transform.position.x &&
            clickPosition.y < limitUpStreet && clickPosition.y > limitDownStreet &&
            UIManager.Instance.isPause == false &&
            GameManager.Instance.IsFight == true &&
            GameManager.Instance.isVictory == false &&
            timer > CoolDown)
        {
            // The tower check is made only after U is pressed; every other condition is evaluated
            // every frame.
            if (Input.GetKeyDown(KeyCode.U))
            {
                if (GameManager.Instance.isTowerFall() == false)
                {
                    AudioManager.Instance.PlaySpellGargoyleAudio();

                    timer = 0;

                    target = clickPosition;
                    target.z = 0;
                    target.y = 0;

                    GameObject GargoyleObjClone = Instantiate(GargoyleObj, SpawnGargoylePosition.position, transform.rotation);
                    Destroy(GargoyleObjClone, 5.0f);

                    GargoyleObjClone.GetComponent<GargoyleController>().SetTarget(target);

                }
            }
        }
    }

    void ShowHideSkill()
    {
        if (timer > CoolDown)
        {
            if (UIManager.Instance.isPause == false)
            {
                UIManager.Instance.ShowButtonSkillGargoyle();
            }
        }

        // Below CoolDown the button is hidden even while paused; only the show branch checks for
        // pause.
        if (timer < CoolDown)
        {
            UIManager.Instance.HideButtonSkillGargoyle();
        }
    }
}
