/*
 * Rocks the object about the z axis. Every 0.1 s it applies rot, steps rot by plus toward angle,
 * and when angle is reached it negates angle and swaps left and right. The loop only checks
 * animRotate between steps, and once it is false the coroutine ends for good.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateEmojis : MonoBehaviour
{
	public bool animRotate;


	public bool left;
	public bool right;
	public float rot;
	public float angle;
	public float plus;



	// Start is called before the first frame update
	void Start()
    {
		StartCoroutine(rotatePlayer());
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator rotatePlayer()
    {
		while (animRotate)
		{
			yield return new WaitForSeconds(0.1f);
			transform.rotation = Quaternion.Euler(new Vector3(0, 0, rot));

			if (rot <= angle && left)
			{
				rot = rot + plus;
			}
			if (rot>=angle && left)
			{
				// Example with angle 10, plus 2, rot 0 and left set: the applied angles go 0, 2,
				// 4, 6, 8, 8, 6 and so on down to -8, -10, -8. The upward swing turns back one
				// step before +angle.
				angle = -angle;
				left = false;
				right = true;

			}
			if (rot >= angle && right)
			{
				rot = rot - plus;
			}
			if (rot <= angle && right)
			{
				angle = -angle;
				left = true;
				right = false;

			}
		}
	}

}
