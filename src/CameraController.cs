/*
 * Eases the camera toward the player each physics step while keeping the starting camera-to-player
 * offset, holds x within -25 to 25, and ignores vertical motion while the player is at or below y
 * 0.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    public GameObject player;
	Vector3 offset;
    float x;
    float y;
    float z;
    float interpolation;
	public float speed = 2;


    void Start () {
		if(player == null){
			print("player is null in camera controller");
		}
		offset = transform.position - player.transform.position;
        // This is the fraction of the remaining gap closed each step: with speed 2 and a 0.02
        // fixed step it is 0.04, so the camera covers 4% of the distance per step.
        interpolation = speed * Time.fixedDeltaTime;
    }

    void FixedUpdate () {
        if(player != null)
        {
            z = Mathf.Lerp(transform.position.z, player.transform.position.z + offset.z, interpolation);
            // When the player is at or below 0, y keeps its last value, which is 0 before the
            // first update.
            if (player.transform.position.y > 0)
            {
                y = Mathf.Lerp(transform.position.y, player.transform.position.y + offset.y, interpolation);
            }
            if (player.transform.position.x < 25)
            {
                if (player.transform.position.x > -25)
                {
                    x = Mathf.Lerp(transform.position.x, player.transform.position.x + offset.x, interpolation);
                }
            }
            if (player.transform.position.x > 25)
            {
                x = 25;
            }
            else if (player.transform.position.x < -25)
            {
                x = -25;
            }
            transform.position = new Vector3(x, y, z);
        }
    }
}
