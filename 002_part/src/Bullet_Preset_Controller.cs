/*
 * Flies a bullet forward and, when its opening raycast finds a Body, Head or Legs target, turns
 * the shot into a slow-motion camera sequence. Update takes the first hit distance as a baseline.
 * That distance sets the travel speed and the 25% and 95% bands. On each later raycast, those
 * bands decide whether time speeds back up with motion blur, or slows again while the camera aims
 * at and drifts around the target. OnCollisionEnter ends the flight, shows the explosion, detaches
 * the camera and starts DestroyBullet, which restores normal time and removes both bullet and
 * camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet_Preset_Controller : MonoBehaviour
{
    /// <summary>
    /// Objects hidden when the bullet collides.
    /// </summary>
    public GameObject[] Extras;

    /// <summary>
    /// Follow camera; detached on collision so it outlives the bullet until DestroyBullet removes
    /// it.
    /// </summary>
    public GameObject Cam;

    public GameObject ChildBullet;


    /// <summary>
    /// Stays inactive until a collision turns it on.
    /// </summary>
    public GameObject Explosion;

    /*___________________________________________________________________________*/

    public bool StartCam;

    public bool CamCheck = true;

    /// <summary>
    /// Set true 0.1 s after Start and cleared once the bullet is within 25% of the baseline
    /// distance.
    /// </summary>
    public bool Rush;

    /// <summary>
    /// True while flying; OnCollisionEnter clears it, which stops forward travel, spin, the time
    /// slowdown and the camera drift.
    /// </summary>
    public bool StopMovement = true;

    /*___________________________________________________________________________*/

    private float Distance;

    /// <summary>
    /// 0, 1 or 2, because Random.Range with int bounds excludes 3; picks the close-range camera
    /// drift: left, right or up.
    /// </summary>
    private int Hit_Effect;

    private RaycastHit Hit;

    /*___________________________________________________________________________*/

    private bool Cam_Move_Check;

    /*___________________________________________________________________________*/

    void Awake()
    {
    }

    /*___________________________________________________________________________*/

    void Start()
    {
        StartCoroutine(Bullet_Rush());

        /*___________________________________________________________________________*/

        Hit_Effect = Random.Range(0, 3);
    }

    /*___________________________________________________________________________*/

    IEnumerator Bullet_Rush() //YIELD FUNCTION
    {
        yield return new WaitForSeconds(.1f);

        Rush = true;
    }

    /*___________________________________________________________________________*/

    void Update()
    {

        if (!StartCam && Physics.Raycast(this.transform.localPosition, Vector3.forward, out Hit))
        {
            Debug.DrawLine(this.transform.localPosition, Hit.transform.position);

            /*___________________________________________________________________________*/
            print(Hit.collider.gameObject.name);

            // Baseline for the rest of the flight: with Distance 20, speed is 10 units per second
            // and the blur band runs from 5 to 19 units.
            Distance = Hit.distance;

            if (Hit.collider.gameObject.tag == "Body" || Hit.collider.gameObject.tag == "Head" || Hit.collider.gameObject.tag == "Legs")
            {
                StartCam = true;

                // Slow motion starts at 0.05; the later distance bands raise or lower it from
                // here.
                Time.timeScale = .05f;
            }
            else
            {
                Cam.SetActive(false);

                // A hit on anything else keeps time normal and schedules the bullet's removal
                // after 5 seconds.
                Destroy(gameObject, 5f);
            }
        }

        /*___________________________________________________________________________*/

        if (StartCam)
        {
            // Both rays cast along world forward, not along the bullet's own facing.
            if (Physics.Raycast(this.transform.position, Vector3.forward, out Hit))
            {

                if (Hit.distance < (Distance * 95 / 100) && Hit.distance > (Distance * 25 / 100))
                {
                    if (Time.timeScale < 1)
                    {
                        // Climbs 0.025 per frame, so from 0.05 it takes about 38 frames to reach
                        // normal speed.
                        Time.timeScale += .025f;
                    }

                    Cam.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled = true;
                }
                else if (Hit.distance < (Distance * 25 / 100))
                {
                    Rush = false;

                    if (StopMovement)
                    {
                        if (Time.timeScale > .075f)
                        {
                            // Drops 0.05 per frame and stops once it is at or below 0.075.
                            Time.timeScale -= .05f;
                        }
                    }


                    Cam.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled = false;

                    Cam.transform.LookAt(Hit.collider.gameObject.transform.position);


                    if (!Cam_Move_Check)
                    {
                        // One-time pull back, guarded by Cam_Move_Check so it runs only on the
                        // first close-range frame.
                        Cam.transform.Translate(Vector3.back * (3.5f) * Time.deltaTime);
                        Cam_Move_Check = true;
                    }


                    if (StopMovement)
                    {
                        switch (Hit_Effect)
                        {

                            case 0:

                                Cam.transform.Translate(Vector3.left * (5.5f) * Time.deltaTime);

                                break;

                            case 1:

                                Cam.transform.Translate(Vector3.right * (5.5f) * Time.deltaTime);

                                break;

                            case 2:

                                Cam.transform.Translate(Vector3.up * (2f) * Time.deltaTime);

                                break;
                        }
                    }
                }
            }
        }

        /*___________________________________________________________________________*/

        if (StopMovement)
        {
            // Translate moves along the bullet's local forward; deltaTime is scaled, so slow
            // motion also slows the bullet.
            transform.Translate(Vector3.forward * Time.deltaTime * (Distance * 50 / 100));

            // Spins the visible mesh 25 degrees per frame, independent of frame time.
            ChildBullet.transform.Rotate(0, 0, -25);
        }
    }

    /*___________________________________________________________________________*/

    public IEnumerator DestroyBullet() //Yield function
    {
        // WaitForSeconds counts scaled time, so after a target hit at timeScale 0.5 this lasts 8
        // real seconds.
        yield return new WaitForSeconds(4f);

        Time.timeScale = 1;

        Destroy(this.gameObject);

        Destroy(Cam);
    }

    /*___________________________________________________________________________*/

    void OnCollisionEnter(Collision collision)
    {
        // Disabling the collider keeps a second contact from restarting this sequence.
        gameObject.GetComponent<BoxCollider>().enabled = false;

        this.Explosion.SetActive(true);

        ChildBullet.GetComponent<MeshRenderer>().enabled = false;

        StopMovement = false;

        Cam.transform.parent = null;

        StartCoroutine(DestroyBullet());

        print(collision.gameObject.tag);

        for (int i = 0; i <= Extras.Length - 1; i++)
        {
            Extras[i].SetActive(false);
        }
        if (StartCam)
        {
            // Slow-motion target hits keep half speed through the explosion until DestroyBullet
            // resets it.
            Time.timeScale = .5f;
        }
    }
}
