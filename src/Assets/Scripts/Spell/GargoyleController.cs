/*
 * Flies a gargoyle left each frame until its x reaches the target x given through SetTarget. At
 * that point it drops three bombs, waits a second, replaces each bomb with a short explosion
 * effect and shakes the camera. Update starts the bomb coroutine every frame. The isDroppedBomb
 * flag lets only the first call that passes the position check do anything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GargoyleController : MonoBehaviour
{
    public float Speed;

    public GameObject GargoyleBombObj;

    public GameObject FX_Explosion;

    /// <summary>
    /// Only x is compared against the gargoyle's position; the spawner passes y and z as zero.
    /// </summary>
    private Vector3 target;

    bool isDroppedBomb;

    // Use this for initialization
    void Start()
    {
        isDroppedBomb = false;
    }

    // Update is called once per frame
    void Update()
    {
        Fly();

        // Before the target is reached, and after the drop, the coroutine ends on its first step
        // without yielding.
        StartCoroutine(SpawnGargoyleBomb());
    }

    void Fly()
    {
        transform.Translate(Vector2.left * Speed);
    }

    public void SetTarget(Vector3 _target)
    {
        target = _target;
    }

    IEnumerator SpawnGargoyleBomb()
    {
        if (transform.position.x <= target.x)
        {
            if (isDroppedBomb == false)
            {
                isDroppedBomb = true;

                // Starts at -2 and is incremented before each use, so the three bombs get
                // horizontal velocities of -1, 0 and 1, spreading them left, straight down and
                // right.
                int distanceBetweenGargoyleBomb = -2;

                GameObject[] BombClone = new GameObject[3];

                for (var i = 0; i < 3; i++)
                {
                    distanceBetweenGargoyleBomb += 1;

                    BombClone[i] = Instantiate(GargoyleBombObj, transform.position, transform.rotation);
                    BombClone[i].GetComponent<Rigidbody2D>().velocity = new Vector2(distanceBetweenGargoyleBomb, 0);
                }

                // The bombs are removed only here, after this one second, at whatever positions
                // physics has carried them to.
                yield return new WaitForSeconds(1.0f);

                for (var i = 0; i < 3; i++)
                {
                    AudioManager.Instance.PlayExplosionAudio();

                    GameObject FX_ExplosionClone = Instantiate(FX_Explosion, BombClone[i].transform.position, transform.rotation);
                    Destroy(FX_ExplosionClone, 1.0f);

                    Destroy(BombClone[i]);
                }

                Camera.main.GetComponent<CameraShakeController>().shakeDuration = 0.3f;
            }
        }
    }
}
