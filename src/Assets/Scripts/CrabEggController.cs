/*
 * Counts time from the egg's creation and, once TimeToEggHatch is reached, spawns CrabEnemy in its
 * place and destroys the egg.
 */
using UnityEngine;

public class CrabEggController : MonoBehaviour
{
	public float      TimeToEggHatch;
	public GameObject CrabEnemy;
	private float     timer;

	void Update ()
	{
		timer += Time.deltaTime;
		EggHatch ();
	}

	private void EggHatch ()
	{
		if (timer >= TimeToEggHatch) {
			timer                              = 0;
			Instantiate (CrabEnemy, transform.position, transform.rotation);
			Destroy (gameObject);
		}
	}

}
