using UnityEngine;

public class SkillArmyOfUndead : MonoBehaviour
{
    public float CoolDown;

    public GameObject ArmyOfUndeadObj;

    public Transform SpawnPosition;

    private float timer;

    // Use this for initialization
    void Start()
    {
        timer = CoolDown;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        ShowHideIconSkill();

        RecallArmyOfUndeadByKey();
    }

    public void RecallArmyOfUndead()
    {
        if (timer > CoolDown &&
            UIManager.Instance.isPause == false &&
            GameManager.Instance.IsFight == true &&
            GameManager.Instance.isVictory == false &&
            GameManager.Instance.isTowerFall() == false)
        {
            AudioManager.Instance.PlaySpellArmyUndeadAudio();

            timer = 0;

            GameObject ArmyOfUndeadClone = Instantiate(ArmyOfUndeadObj, SpawnPosition.position, transform.rotation);
            // Each army clone is removed after 12 seconds, wherever it has moved to by then.
            Destroy(ArmyOfUndeadClone, 12.0f);
        }
    }

    void RecallArmyOfUndeadByKey()
    {
        // The key path repeats the same checks and spawn steps as RecallArmyOfUndead instead of
        // calling it, so a change to one must be copied to the other.
        if (Input.GetKeyDown(KeyCode.I))
        {
            if (timer > CoolDown &&
                UIManager.Instance.isPause == false &&
                GameManager.Instance.IsFight == true &&
                GameManager.Instance.isVictory == false &&
                GameManager.Instance.isTowerFall() == false)
            {
                AudioManager.Instance.PlaySpellArmyUndeadAudio();

                timer = 0;

                GameObject ArmyOfUndeadClone = Instantiate(ArmyOfUndeadObj, SpawnPosition.position, transform.rotation);
                Destroy(ArmyOfUndeadClone, 12.0f);
            }
        }
    }

    void ShowHideIconSkill()
    {
        // When timer equals CoolDown exactly, neither branch runs and the button keeps its
        // previous state for that frame. While paused, a ready button is not shown but is not
        // hidden either.
        if (timer > CoolDown)
        {
            if (UIManager.Instance.isPause == false)
            {
                UIManager.Instance.ShowButtonArmyOfUndead();
            }
        }

        if (timer < CoolDown)
        {
            UIManager.Instance.HideButtonArmyOfUndead();
        }
    }
}
