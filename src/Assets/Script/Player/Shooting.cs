/*
 * Spawns player arrows when Shoot is called and keeps the shoot animation speed in step with the
 * saved "SpeedShoot" value.
 */
using UnityEngine;

public class Shooting : MonoBehaviour
{
    public GameObject Arrow;
    public Transform ShootPosition;

    public float SpeedAnimation;

    private Animator animatorShoot;
    void Start()
    {
        animatorShoot = GetComponent<Animator>();
        SpeedAnimation = PlayerPrefs.GetFloat("SpeedShoot");
        // An unset key reads as 0, so the default speed of 1 is saved here.
        if(SpeedAnimation == 0)
        {
            SpeedAnimation = 1;
            PlayerPrefs.SetFloat("SpeedShoot",SpeedAnimation);
        }
    }

    void Update()
    {
        SetSpeedAnimation();
    }

    public void Shoot()
    {
        if(GameManager.Instance.IsFight && !UIManager.Instance.isPause)
        {
            AudioManager.Instance.PlayArrowShootAudio();
            GameObject Clone = Instantiate(Arrow,ShootPosition.position,transform.rotation);
            Destroy(Clone,2f);
        }

    }
    private void SetSpeedAnimation()
    {
        // Read again every frame, so a changed saved value takes effect on the next frame.
        animatorShoot.speed = PlayerPrefs.GetFloat("SpeedShoot");

    }
}
