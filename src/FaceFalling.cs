/*
 * Makes one face piece that stays kinematic at its start position until Fall makes it dynamic,
 * turns static once it drops to y -6, and is moved back to its start by a polling coroutine. It
 * also moves the Obanel key from 0 to 1 on the first fall.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FaceFalling : MonoBehaviour {
    public bool activeFace;
    public bool Fall;
    public bool startResetPosition;
    private SpriteRenderer render;
    private Rigidbody2D rb;
    public float normalX, normalY;
    public float secondsForReset;

    public static int mision8;

	void Start () {
        render = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
        rb.bodyType = RigidbodyType2D.Kinematic;

        normalX = transform.position.x;
        normalY = transform.position.y;

        startResetPosition = true;
        StartCoroutine(resetPositionBurbles());

        // A missing key reads as -1 and is written as 0; the static value is then left as it was.
        if (PlayerPrefs.GetInt("Obanel", -1) == -1)
        {
            PlayerPrefs.SetInt("Obanel", 0);
        }
        else
        {
            mision8 = PlayerPrefs.GetInt("Obanel");
        }
       
    }

    // Update is called once per frame
    void Update()
    {
        if (activeFace)
        {
            render.enabled = true;
        }
        else
        {
            render.enabled = false;
        }

        if (Fall)
        {
            rb.bodyType = RigidbodyType2D.Dynamic;

            if (mision8 == 0)
            {
                mision8 = 1;
                PlayerPrefs.SetInt("Obanel", mision8);
            }
        }

        if (transform.position.y <= -6)
        {
            rb.bodyType = RigidbodyType2D.Static;
            transform.rotation = Quaternion.identity;
        }
    }

    IEnumerator resetPositionBurbles()
    {

        while (true)
        {

            // Checked every secondsForReset seconds; the piece returns with Fall cleared and stays
            // static until Fall is set again.
            if (transform.position.y <= -6 && startResetPosition)
            {
                Fall = false;
                transform.position = new Vector3(normalX, normalY, 0);
            }
            yield return new WaitForSeconds(secondsForReset);
        }


    }
}
