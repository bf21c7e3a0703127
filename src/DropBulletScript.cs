/*
 * Spawner that runs every speed seconds. It creates a red or green bullet under this object, may
 * jitter its X position, scales it, and adds a Rigidbody2D so it falls, then destroys it after
 * lifeTime seconds. The coroutine started in Start loops until the component stops running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DropBulletScript : MonoBehaviour {
	[SerializeField]
	private MainManager _mn;

	[SerializeField]
	public float offsetX;

	[SerializeField]
	public GameObject fieldObj;

	// 1秒間隔で発射
	[SerializeField]
	public float speed = 1.0f;

	// 緑の確率
	[SerializeField]
	public float greenPercent = 50;

	[SerializeField]
	public float gravity = 10.0f;

	[SerializeField]
	public float doubleValue = 1.5f;

	[SerializeField]
	public float lifeTime = 6.0f;

	[SerializeField]
	public Vector3 bulletInitPosition;

	// Use this for initialization
	[SerializeField]
	private void Awake () {
		_mn = GameObject.Find("Manager").GetComponent<MainManager>();

	}

	void Start () {
		StartCoroutine("CoroutineDropBullet", speed);
	}

	IEnumerator CoroutineDropBullet(float t) {
		while (true) {
			yield return new WaitForSeconds(t);

			GameObject prefab = null;

			// The integer Range excludes its maximum, so randNum is 1..99. With greenPercent 50,
			// draws of 50..99 give red and 1..49 give green, so green comes up 49 times in 99.
			int randNum = UnityEngine.Random.Range(1, 100);
			if (greenPercent <= randNum) {
				prefab = Instantiate(Resources.Load<GameObject>("Prefabs/Game/RedBullet"),
					Vector3.zero,
					Quaternion.identity) as GameObject;
			} else {
				prefab = Instantiate(Resources.Load<GameObject>("Prefabs/Game/GreenBullet"),
					Vector3.zero,
					Quaternion.identity) as GameObject;
			}
			prefab.name = "Bullet";

			prefab.transform.localPosition = bulletInitPosition;

			// With offsetX 40, X is random in -40..40 and Y comes from bulletInitPosition. The
			// Vector2 assignment sets Z to 0.
			if (0 != offsetX) {
				float x = UnityEngine.Random.Range(offsetX * -1, offsetX);
				prefab.transform.localPosition = new Vector2(x, prefab.transform.localPosition.y);
			}
			prefab.transform.localScale = new Vector3(doubleValue, doubleValue, 1.0f);
			// Passing false keeps the local position and scale just set, so they are measured
			// relative to this spawner.
			prefab.transform.SetParent(this.gameObject.transform, false);

			prefab.AddComponent<Rigidbody2D>();
			prefab.GetComponent<Rigidbody2D>().gravityScale = gravity;
			// gravity sets both gravityScale and mass. Changing it alters both the fall
			// acceleration and how hard the bullet pushes on contact.
			prefab.GetComponent<Rigidbody2D>().mass = gravity;
			Destroy(prefab, lifeTime);	
		}
	}
}
