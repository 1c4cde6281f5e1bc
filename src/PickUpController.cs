using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickUpController : MonoBehaviour
{
	public GameObject objeto;
	Vector3 posicionActual;
	public float secondsToFall;
    // Start is called before the first frame update
    void Start()
    {
		StartCoroutine(esperarCaida());
    }

    public IEnumerator esperarCaida()
	{
		yield return new WaitForSeconds(secondsToFall);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnColliderEnter2D(Collider2D col) {

    }
}
