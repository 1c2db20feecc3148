/*
 * Lasts a random 4–7 seconds (int Random.Range excludes 8) and reverses the z velocity of any
 * rigidbody that enters its trigger, with a sound.
 */
using UnityEngine;

[System.Serializable]
public class Shield : MonoBehaviour {
	float life ;
	float BirthTime;

	public AudioClip reflectSound ;

	public void  Start (){
		life = Random.Range(4 ,8);
		BirthTime = Time.time;
	}

	public void  Update (){
		if(Time.time - BirthTime > life)
			Destroy(gameObject);
	}

	public void  OnTriggerEnter ( Collider  other  ){
		// The entering collider must carry a Rigidbody; only z is flipped, so x and y motion carry
		// on.
		Vector3 velocity = other.GetComponent<Rigidbody>().velocity;
		velocity.z = other.GetComponent<Rigidbody>().velocity.z * -1;
		other.GetComponent<Rigidbody>().velocity = velocity;
		GetComponent<AudioSource>().PlayOneShot(reflectSound);
	}
    public void Main()
    {
    }
}
