/*
 * Spawns a copy of bala at this object's position with no rotation as soon as it starts, then
 * again every `seconds` for as long as the coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PistolaController : MonoBehaviour
{
	public GameObject bala;
	public float seconds;

    // Start is called before the first frame update
    void Start()
    {
		print("Animacion");
		StartCoroutine(disparo());
    }

    private IEnumerator disparo()
	{
		// The loop never exits on its own. It stops only when the object is destroyed or disabled.
		while (true)
		{
			Instantiate(bala, transform.position, Quaternion.identity);
			yield return new WaitForSeconds(seconds);
		}
    }

}
