/*
 * Gives other callers a public DestoryPrefab method that destroys this GameObject.
 */
using UnityEngine;

public class DestroyPrefabScript : MonoBehaviour {

	public void DestoryPrefab() {
		Destroy(gameObject);
	}
}
