/*
 * Spins a menu object with a single torque kick about its local y axis, while Update pins its
 * position so only rotation shows.
 */
using UnityEngine;

public class MenuRotation : MonoBehaviour
{
    public Rigidbody rb;
    private Vector3 position;
    private Vector3 torque;

    void Start()
    {
        position = transform.position;
        rb = GetComponent<Rigidbody>();
        torque.y = 10;
    	rb.AddRelativeTorque(torque);

    }

    void Update()
    {
    	transform.position = position;

            
    }
    
}
