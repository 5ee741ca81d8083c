/*
 * Moves a fireball left each frame. Once it is within one unit of the target given to SetTarget,
 * it plays an explosion sound and effect, shakes the camera and destroys itself.
 */
using UnityEngine;
using DG.Tweening;

public class SkillFireBall : MonoBehaviour
{
    public float FireBallSpeed;

    public GameObject CFXM_Explosion;

    private Vector3 target;

    // Update is called once per frame
    void Update()
    {
        Move();

        Fire();
    }

    public void SetTarget(Vector3 _target)
    {
        target = _target;
    }

    void Move()
    {
        transform.Translate(Vector3.left * FireBallSpeed);
    }

    void Fire()
    {
        // target stays at Vector3.zero until SetTarget is called. The check uses 3D distance, so a
        // difference in z also counts towards the one unit.
        if (Vector3.Distance(transform.position, target) <= 1.0f)
        {
            AudioManager.Instance.PlaySpellFireBallExplosionAudio();

            GameObject CFXM_ExplosionClone = Instantiate(CFXM_Explosion, transform.position, transform.rotation);

            Destroy(CFXM_ExplosionClone, 1.0f);

            Camera.main.GetComponent<CameraShakeController>().shakeDuration = 0.4f;

            Destroy(gameObject);
        }
    }
}
