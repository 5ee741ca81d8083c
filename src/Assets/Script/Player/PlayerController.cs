/*
 * Turns the first child and the hand toward the mouse or the first touch. It does so only when the
 * pointer is left of the player within a height band and the game is fighting, unpaused and not
 * time-frozen.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public Transform _hand;
    private const float limitUp = 5f;
    private const float limitDown = -3.5f;
  
    void Update()
    {
       ControlDirectionShootByMouse();
       ControlDirectionShootByTouch();
    }

    public void  ControlDirectionShootByMouse()
    {
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition); 
        if(mousePosition.x <= transform.position.x && mousePosition.y < limitUp && mousePosition.y > limitDown &&  GameManager.Instance.IsFight && Time.timeScale != 0 && !UIManager.Instance.isPause)
        {
            Vector3 direction = transform.position - mousePosition;
            // direction runs from the pointer to the player, so a pointer 4 left and 1 below gives
            // atan2(1, 4) ≈ 14°, while 4 left and 2 above gives about -26.6°.
            float rotateZ = Mathf.Atan2(direction.y,direction.x) * Mathf.Rad2Deg; 

            // An angle outside a part's range leaves that part's rotation unchanged: the child
            // needs at least -26° and the hand needs -10° to 20°. The -26.6° case moves neither.
            if(rotateZ >= -26)
                transform.GetChild(0).rotation =  Quaternion.Euler(0,0,rotateZ);
            if(rotateZ >= -10 && rotateZ <= 20)
                _hand.rotation =  Quaternion.Euler(0,0,rotateZ);
        }
    }

    public void ControlDirectionShootByTouch()
    {
        if(Input.touchCount > 0 && !UIManager.Instance.isPause)
        {
            Touch touch = Input.GetTouch(0);
            // Maps screen pixels linearly to a fixed world rectangle with x from -7.5 to 8.5 and y
            // from -4.5 to 5.5; the screen center gives (0.5, 0.5).
            Vector3 touchPosition = new Vector3(-7.5f + (16f * touch.position.x / Screen.width),-4.5f + (10f * touch.position.y / Screen.height),0);
            
            if(touchPosition.x <= transform.position.x && touchPosition.y < limitUp && touchPosition.y > limitDown &&  GameManager.Instance.IsFight && Time.timeScale != 0)
            {
               
               Vector3 direction = transform.position - touchPosition;
               float rotateZ = Mathf.Atan2(direction.y,direction.x) * Mathf.Rad2Deg; 

               if(rotateZ >= -26)
                transform.GetChild(0).rotation =  Quaternion.Euler(0,0,rotateZ);
               if(rotateZ >= -10 && rotateZ <= 20)
                _hand.rotation =  Quaternion.Euler(0,0,rotateZ);
               
            }
        }
    }
}
