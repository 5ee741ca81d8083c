/*
 * Fireball skill on one cooldown timer. Update advances the timer, shows or hides the skill button
 * to match and fires on the Q key, while ShootFireBall fires from the stored touch position. Both
 * firing paths reset the timer, hide the button and aim only when the point lies left of the
 * player inside the street band from -3.5 to 1.
 */
using UnityEngine;

public class ShootingFireBalls : MonoBehaviour
{
    public float CoolDown;
    public GameObject FireBallObject;
    public Transform FireBallDirection;
    private float timer;
    private const float limitUpStreet = 1f;
    private const float limitDownStreet = -3.5f;
   

   void Awake() 
   {
       // Starting at CoolDown makes the skill ready on the first frame, since the check needs the
       // timer to exceed it.
       timer = CoolDown;
   }

    void Update()
    {
        timer += Time.deltaTime;
        ShowSkillFireBall();
        ShootFireBallByKey();        
    }

    public void DirectionShootControl()
    {
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition); 

        // Turns only the aim transform, using the same band and state checks as firing.
        if(mousePosition.x <= transform.position.x && mousePosition.y <= limitUpStreet && mousePosition.y >= limitDownStreet && !UIManager.Instance.isPause && GameManager.Instance.IsFight && !GameManager.Instance.isVictory)
        {
            Vector3 direction = transform.position - mousePosition;
            float rotateZ = Mathf.Atan2(direction.y,direction.x) * Mathf.Rad2Deg; 
            FireBallDirection.rotation = Quaternion.Euler(0,0,rotateZ);  
        }
    }

    public void ShootFireBall()
    {
        Vector3 touchPosition = GameManager.Instance.touchPosition;

        if(timer > CoolDown && !UIManager.Instance.isPause && GameManager.Instance.IsFight && !GameManager.Instance.isVictory && !GameManager.Instance.isTowerFall())
        {
            AudioManager.Instance.PlayFireBallAudio();
            timer = 0;
            UIManager.Instance.HideButtonSkillFireBall();
            GameObject FireBallClone = Instantiate(FireBallObject,transform.position,transform.rotation);
            Destroy(FireBallClone,2f);
            
            // Points outside the band still launch a fireball, just without a call to SetTarget.
            if(touchPosition.x <= transform.position.x && 
            touchPosition.y <= limitUpStreet && 
            touchPosition.y >= limitDownStreet)
            {
                 FireBallClone.GetComponent<SkillFireBall>().SetTarget(touchPosition);
            }                    
        }
    }
 
    public void ShootFireBallByKey()
    {
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition); 

        // Holding Q would fire every frame, but resetting the timer limits it to once per
        // CoolDown.
        if(timer > CoolDown && Input.GetKey(KeyCode.Q) && !UIManager.Instance.isPause && GameManager.Instance.IsFight && !GameManager.Instance.isVictory && !GameManager.Instance.isTowerFall())
        {
            AudioManager.Instance.PlayFireBallAudio();
            timer = 0;
            UIManager.Instance.HideButtonSkillFireBall();
            GameObject FireBallClone = Instantiate(FireBallObject,transform.position,transform.rotation);
            Destroy(FireBallClone,2f);
            if(mousePosition.x <= transform.position.x && 
            mousePosition.y <= limitUpStreet && 
            mousePosition.y >= limitDownStreet)
            {
                 FireBallClone.GetComponent<SkillFireBall>().SetTarget(mousePosition);
            } 
        }
    }

    private void ShowSkillFireBall()
    {
        // When the timer equals CoolDown exactly, neither branch runs and the button keeps its
        // state.
        if(timer > CoolDown && !UIManager.Instance.isPause)
            UIManager.Instance.ShowButtonSkillFireBall();
        
        if(timer < CoolDown)
        {
            UIManager.Instance.HideButtonSkillFireBall();
        }
    }

}
