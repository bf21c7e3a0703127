/*
 * Sets the Animator's speed at Start and, for a nonzero animNo, restarts that numbered slide state
 * from the beginning.
 */
using UnityEngine;

public class SlideBlockScript : MonoBehaviour {
    //=====　参照・参照切替不可　=====

    [SerializeField]
    MainManager _mn;


    //=====　参照・参照切替可　=====

    [SerializeField]
    public int animNo;

    [SerializeField]
    public float speed = 1.0f;



    //=====　Mono　ここから=====

    void Awake() {
        _mn = GameObject.Find("Manager").GetComponent<MainManager>();
    }

	void Start() {
        GetComponent<Animator>().speed = speed;

        // An animNo of 0 skips the Play call, while 2 plays state Anim_SlideBlock2 on layer 0 from
        // normalized time 0.
        if (animNo != 0) {
            GetComponent<Animator>().Play("Anim_SlideBlock" + animNo.ToString(), 0, 0f);
        }
    }

    //=====　Mono　ここまで=====
}
