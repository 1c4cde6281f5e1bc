using UnityEngine;

public class ParedArriba : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "BigBullet" || col.gameObject.tag == "NormalBullet")
        {
            Destroy(col.gameObject, 0);
        }
    }
}
