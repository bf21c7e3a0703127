/*
 * Shooter that runs every speed seconds. It creates a red or green bullet, places it, gives it one
 * push left or right, and destroys it after 2 seconds. No Rigidbody2D is added here, so both
 * bullet prefabs must already have one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShotBulletScript : MonoBehaviour {
	[SerializeField]
	private MainManager _mn;

	[SerializeField]
	public GameObject fieldObj;

	// 1秒間隔で発射
	[SerializeField]
	public float speed = 1.0f;

	// 緑の確率
	[SerializeField]
	public float greenPercent = 50;

	// 方向
	[SerializeField]
	public string dire = "left";

	[SerializeField]
	public Vector3 bulletInitPosition;

	// Use this for initialization
	[SerializeField]
	private void Awake () {
		_mn = GameObject.Find("Manager").GetComponent<MainManager>();

	}

	void Start () {
		StartCoroutine("CoroutineShotBullet", speed);
	}

	IEnumerator CoroutineShotBullet(float t) {
		while (true) {
			yield return new WaitForSeconds(t);

			GameObject prefab = null;

			// This is the same 1..99 draw as in DropBulletScript: with greenPercent 50, draws of
			// 1..49 give green and 50..99 give red.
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

			// With fieldObj set, the bullet is parented to the field but placed at this shooter's
			// world position. Without it, the bullet sits at bulletInitPosition in this object's
			// local space.
			if (null != fieldObj) {
				prefab.transform.SetParent(fieldObj.transform, false);
				prefab.transform.position = this.gameObject.transform.position;
			} else {
				prefab.transform.localPosition = bulletInitPosition;
				prefab.transform.SetParent(this.gameObject.transform, false);
			}

			// The force is applied once, in Force mode. Left uses 30 and right uses 20, so bullets
			// move at different speeds depending on direction. Any dire other than "left" or
			// "right" gets no push.
			if (dire.Equals("left")) {
				prefab.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 30, ForceMode2D.Force);
			} else if (dire.Equals("right")) {
				prefab.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 20, ForceMode2D.Force);
			}

			Destroy(prefab, 2f);
		}
	}
}
