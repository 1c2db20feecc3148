/*
 * A timed hazard: each bomb removes itself after a random lifetime, and anything entering its
 * trigger is destroyed while the main camera is told of the hit and an explosion effect and sound
 * play.
 */
using System;
using UnityEngine;
[Serializable]
public class Bomb : MonoBehaviour
{
    private float life;

    private float BirthTime;

    public virtual void Start()
    {
        // The integer Range overload excludes the maximum, so life is a whole number of seconds
        // from 2 to 7.
        life = UnityEngine.Random.Range(2, 8);
        BirthTime = Time.time;
    }

    public virtual void Update()
    {
        if (!((Time.time - BirthTime) <= life))
        {
            UnityEngine.Object.Destroy((UnityEngine.Object)gameObject);
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        Camera.main.SendMessage("BombHit");
        UnityEngine.Object.Instantiate((UnityEngine.Object)bombAnimation, ((Component)this).transform.position, Quaternion.identity);
        ((Component)this).GetComponent<AudioSource>().PlayOneShot((AudioClip)exploisionSound);
        UnityEngine.Object.Destroy((UnityEngine.Object)((Component)other).gameObject);
    }

    public virtual void Main()
    {
    }

    public GameObject bombAnimation;

    public AudioClip exploisionSound;
}
