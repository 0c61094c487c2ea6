/*
 * Detaches both skis by destroying their FixedJoint components when this body hits a collider
 * tagged TreeStump or Ground. The joints are looked up once, in Start.
 */
using UnityEngine;

public class CollisionTrigger : MonoBehaviour {

	public GameObject SkiiLeft;
    public GameObject SkiiRight;
    private FixedJoint SkiiLeftFixedJoint;
    private FixedJoint SkiiRightFixedJoint;
    // Use this for initialization
    void Start () {
        // Each ski is expected to carry a FixedJoint, and the reference is kept for the collision
        // handler.
        SkiiLeftFixedJoint = SkiiLeft.GetComponent<FixedJoint>();
        SkiiRightFixedJoint = SkiiRight.GetComponent<FixedJoint>();
	}

    void OnCollisionEnter (Collision collision) {
        if (collision.collider.tag == ("TreeStump")) {

            Destroy(SkiiLeftFixedJoint);
            Destroy(SkiiRightFixedJoint);

            

        }
        if (collision.collider.tag == ("Ground"))
        {

            Destroy(SkiiLeftFixedJoint);
            Destroy(SkiiRightFixedJoint);



        }
    }
}
