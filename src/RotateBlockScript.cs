/*
 * Applies the inspector speed to the attached Animator at Start, after Awake has looked up the
 * manager.
 */
using UnityEngine;

public class RotateBlockScript : MonoBehaviour {
    //=====　参照・参照切替不可　=====

    [SerializeField]
    MainManager _mn;


    //=====　参照・参照切替可　=====

    [SerializeField]
    public float speed = 1.0f;



    //=====　Mono　ここから=====

    void Awake() {
        _mn = GameObject.Find("Manager").GetComponent<MainManager>();
    }

	void Start() {
        // A speed of 1.0 keeps normal playback and 2.0 doubles it.
        GetComponent<Animator>().speed = speed;
	}

    //=====　Mono　ここまで=====
}
