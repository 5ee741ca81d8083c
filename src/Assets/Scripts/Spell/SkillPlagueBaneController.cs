/*
 * A cooldown-gated spell that places a plague bane object on a street point at once and shakes the
 * camera. It is cast by a UI call to RecallPlagueBase, using GameManager's touch position, or by
 * the E key, using the mouse position. It has no delayed sequence, so target is used only within
 * the cast. ShowHideSkillPlagueBane runs before the key check each frame, so the button hidden by
 * a cast disappears on the next frame.
 */
using UnityEngine;

public class SkillPlagueBaneController : MonoBehaviour
{
    public float CoolDown;

    public GameObject PlagueBaneObj;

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

        ShowHideSkillPlagueBane();

        RecallPlagueBaneByKey();
    }

    public void RecallPlagueBase()
    {
        Vector3 touchPosition = GameManager.Instance.touchPosition;

        // The point must be at or left of this object's x and strictly inside -4.5 < y < -0.6; a
        // touch at y = -0.6 is refused.
        if (touchPosition.x <= transform.position.x &&
            touchPosition.y < limitUpStreet && touchPosition.y > limitDownStreet &&
            UIManager.Instance.isPause == false &&
            GameManager.Instance.IsFight == true &&
            GameManager.Instance.isVictory == false &&
            timer > CoolDown &&
            GameManager.Instance.isTowerFall() == false)
        {
            AudioManager.Instance.PlayAudioSpellPlagueBane();

            timer = 0;

            target = touchPosition;
            target.z = 0;

            GameObject PlagueBaneObjClone = Instantiate(PlagueBaneObj, target, transform.rotation);
            // The object is removed after 2 seconds. The camera shake is set at the moment of the
            // cast, not when the object ends.
            Destroy(PlagueBaneObjClone, 2.0f);

            Camera.main.GetComponent<CameraShakeController>().shakeDuration = 0.3f;
        }
    }

    void RecallPlagueBaneByKey()
    {
        // The conversion runs every frame, but the point matters only in the frame in which E goes
        // down.
        Vector3 clickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (clickPosition.x <= transform.position.x &&
            clickPosition.y < limitUpStreet && clickPosition.y > limitDownStreet &&
            UIManager.Instance.isPause == false &&
            GameManager.Instance.IsFight == true &&
            GameManager.Instance.isVictory == false &&
            timer > CoolDown)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                if (GameManager.Instance.isTowerFall() == false)
                {
                    AudioManager.Instance.PlayAudioSpellPlagueBane();

                    timer = 0;

                    target = clickPosition;
                    target.z = 0;

                    GameObject PlagueBaneObjClone = Instantiate(PlagueBaneObj, target, transform.rotation);
                    Destroy(PlagueBaneObjClone, 2.0f);

                    Camera.main.GetComponent<CameraShakeController>().shakeDuration = 0.3f;
                }
            }
        }

    }

    void ShowHideSkillPlagueBane()
    {
        // When timer equals CoolDown exactly, neither branch runs. While paused, a ready button is
        // not shown.
        if (timer > CoolDown)
        {
            if (UIManager.Instance.isPause == false)
            {
                UIManager.Instance.ShowButtonSkillPlagueBane();
            }
        }

        if (timer < CoolDown)
        {
            UIManager.Instance.HideButtonSkillPlagueBane();
        }
    }
}
