/*
 * Manages a face built from child FaceFalling pieces: bullet hits drop pieces one by one, a big
 * bullet drops them all and turns on the background, and the first activation of the broken face
 * moves the Obanel PlayerPrefs key from 1 to 2, the value LevelsController.mision7 checks.
 */
using UnityEngine;

public class FaceController : MonoBehaviour {
    public FaceFalling[] ObanelFaces;
    public bool activeBrokenFace, desactivarFor;
    public int collisionWithBullets;
    public CircleCollider2D box;
    private Background2Controller bg;
    public static int mision8;
	void Start () {
        ObanelFaces = GetComponentsInChildren<FaceFalling>();
        box = GetComponent<CircleCollider2D>();
        bg = GameObject.Find("Background2").GetComponent<Background2Controller>();
        desactivarFor = false;
        // Starts at -1 so no piece drops until a NormalBullet has left the collider once.
        collisionWithBullets = -1;
        mision8 = PlayerPrefs.GetInt("Obanel");
        print("Mision8: " + mision8);
        // Makes the stored value at least 1, so the later step from 1 to 2 in Update can happen.
        if (mision8 < 1)
        {
            mision8 = 1;
            PlayerPrefs.SetInt("Obanel", 1);
        }
        else
        {
            mision8 = PlayerPrefs.GetInt("Obanel");
        }
	}

    // Update is called once per frame
    void Update()
    {
        if (activeBrokenFace && !desactivarFor)
        {
            foreach (FaceFalling p in ObanelFaces)
            {
                p.activeFace = true;
            }
            print("UN FOR");
            desactivarFor = true;
            if (mision8 == 1)
            {
                mision8 = 2;
                PlayerPrefs.SetInt("Obanel", mision8);
                print("Entro acá");
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {

        // Indices wrap from 5 back to 0, so the children must include at least five pieces; the
        // counter only grows in OnCollisionExit2D.
        if(collisionWithBullets >= 5)
        {
            collisionWithBullets = 0;
        }
        if (collisionWithBullets >= 0)
        {
            ObanelFaces[collisionWithBullets].Fall = true;
        }
        
        if (col.gameObject.tag == "TrozosBurble")
        {

            box.isTrigger = true;

        }
        if (col.gameObject.tag =="BigBullet")
        {
            bg.activeBackground = true;
            print("FACE"); 
            foreach (FaceFalling p in ObanelFaces)
            {
                p.activeFace = true;
                p.Fall = true;
            }
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "NormalBullet")
        {
            collisionWithBullets++;

        }
    }
}
