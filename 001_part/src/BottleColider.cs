/*
 * Breaks a bottle when the player's clone touches it near its center, adding to the score and
 * showing popups; otherwise it plays a hit sound and a sway animation. isBroken makes sure a
 * bottle scores only once.
 */
using System;
using UnityEngine;
[Serializable]
public class BottleColider : MonoBehaviour
{
    public int myPosition;

    public bool isBroken;

    public AudioClip BreakSound;

    public AudioClip HitSound;

    public TextMesh scorePop;

    public TextMesh yesPop;

    public TextMesh bravoPop;

    public Transform yesPos;

    public Transform bravoPos;

    public virtual void Start()
    {
        isBroken = false;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player(Clone)" && !(isBroken))
        {
            // A break needs the player within 0.5 units of the bottle on x; for example, a bottle
            // at 2 counts player x from 1.5 to 2.5.
            if (((other.transform.position.x >= (transform.position.x - 0.5f)) && other.transform.position.x <= (transform.position.x + 0.5f)))
            {
                int score;
                int scoreX;
                isBroken = true;
                GetComponent<AudioSource>().PlayOneShot(BreakSound);
                ((Player)other.GetComponent(typeof(Player))).isHit = true;
                Camera.main.SendMessage("GotHit", myPosition);
                score = PlayerPrefs.GetInt("IncrementScore", 1);
                // The prefab's text is set before Instantiate so the spawned popup carries the
                // increment.
                scorePop.text = score.ToString();
                scoreX = PlayerPrefs.GetInt("Score", 0) + score;
                Instantiate((UnityEngine.Object)scorePop, transform.position, Quaternion.identity);
                PlayerPrefs.SetInt("Score", scoreX);
                if (score < 4)
                {
                    Instantiate((UnityEngine.Object)yesPop, yesPos.position, Quaternion.identity);
                }
                else
                {
                    Instantiate((UnityEngine.Object)bravoPop, bravoPos.position, Quaternion.identity);
                }

                return;
            }

            // This is reached only off-center, so this test means the player is right of the band;
            // for example, a bottle at 0 and a player at 0.8 plays LeftAnimate.
            if (other.transform.position.x >= (transform.position.x - 0.5f))
            {
                GetComponent<AudioSource>().PlayOneShot(HitSound);
                GetComponent<Animation>().Play("LeftAnimate");
            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot(HitSound);
                GetComponent<Animation>().Play("RightAnimate");
            }
        }
    }

    public virtual void Main()
    {
    }
}
