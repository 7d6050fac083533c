/*
 * Projectile that stays in place until Throw gives it a direction, speed, owner and lifetime;
 * after that it moves each frame. Its first trigger contact with an object outside the owner's
 * root damages any CharLife on that object's root. It then shows the explosion and schedules its
 * own removal. It also removes itself once the lifetime runs out, counted from when it was
 * spawned.
 */
using UnityEngine;

public class MagicBall : MonoBehaviour
{
	[SerializeField] private GameObject goExplosion;
	[SerializeField] private GameObject[] gosSheres;

	[SerializeField] private float _damage = 10;

	[SerializeField] private Vector3 _direction = Vector3.forward;
	[SerializeField] private float _speed = 1;

	private bool isThrow = false;

	private float lastTime = 0;
	private float timeDestroy = 10;

	private Transform _self;
	private bool _isAccessTrigger;

	void StateGos(bool state)
	{
		foreach (var go in gosSheres)
		{
			go.SetActive(false);
		}
	}

	private void Update()
	{
		if  (isThrow)
			transform.Translate(_direction * Time.deltaTime * _speed);
		lastTime += Time.deltaTime;
		if (lastTime >= timeDestroy)
		{
			Destroy(gameObject);
		}
	}

	public void Throw(Vector3 direction, float speed,Transform self, float lifeTime)
	{
		_direction = direction;
		_speed = speed;
		isThrow = true;
		timeDestroy = lifeTime;
		_self = self;
		_isAccessTrigger = true;
	}

	private void OnTriggerEnter(Collider collision)
	{
		// Ignores the thrower's own hierarchy, and every contact that happens before Throw.
		if (collision.transform.root != _self && _isAccessTrigger)
		{
			CharLife characterCharLife = collision.transform.root.GetComponent<CharLife>();
			if (characterCharLife)
			{
				characterCharLife.TakeDamage(_damage, _self.gameObject, 0.3f);
			}

			Explosion();
			isThrow = false;
			// Stops, and is kept 5 s so the explosion object can play after the collider is disabled.
			Destroy(gameObject, 5);
		}


	}

	private void Explosion()
	{
		GetComponent<SphereCollider>().enabled = false;
		StateGos(false);
		goExplosion.SetActive(true);
	}
}
