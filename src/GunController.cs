using UnityEngine;

public class GunController : MonoBehaviour {

    public SpriteRenderer render;
    public bool activeRender;

	// Use this for initialization
	void Start () {
        render = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
