/*
 * Moves one falling ice piece down-left each frame. If it hits an Enemy or Boss it deals Damage;
 * otherwise it shatters on reaching y -2. Either way it spawns a 2-second explosion, shakes the
 * camera and destroys itself.
 */
using UnityEngine;


public class WintersFreezeController : MonoBehaviour 
{
	public float Speed;
	public int Damage;
	public GameObject FX_Explosion;

	void Update() 
	{
		MoveDrop();
		Shattered();
	}

	void MoveDrop() 
	{
		// Moves Speed units both down and left every frame, in the object's local space.
		transform.Translate((Vector2.down + Vector2.left) * Speed);
	}

	void OnTriggerEnter2D(Collider2D col) 
	{
		if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Boss")
		{
			col.gameObject.GetComponent<BaseEnemyHealth>().TakeDamage(Damage);
			GameObject FX_Clone = Instantiate(FX_Explosion, transform.position, transform.rotation);
			Destroy(FX_Clone, 2f);
			CameraShake();
			Destroy(gameObject);		
		}
	}	

	void Shattered() 
	{
		if (transform.position.y <= -2f)
		{
			GameObject FX_Clone = Instantiate(FX_Explosion, transform.position, transform.rotation);
			Destroy(FX_Clone, 2f);
			CameraShake();
			Destroy(gameObject);
		}
	}

	void CameraShake() 
	{	
		// Setting the duration on the camera's CameraShakeController starts the shake.
		Camera.main.GetComponent<CameraShakeController>().shakeDuration = 0.3f;
	}
}
