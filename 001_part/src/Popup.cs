/*
 * Each frame it rises 0.02 units and loses 0.02 alpha, so it fades out after 50 frames; it
 * destroys itself after 2 seconds.
 */
using UnityEngine;

[System.Serializable]
public class Popup : MonoBehaviour {

	float life = 2;
	float BirthTime;

	public void  Start (){
		BirthTime = Time.time;
	}

	public void  Update (){


		if(Time.time - BirthTime > life)
			Destroy(gameObject);

		Vector3 p = transform.position;
		p.y = transform.position.y +0.02f;
		transform.position = p;

		Color c =GetComponent<Renderer>().material.color;
		float v =GetComponent<Renderer>().material.color.a - 0.02f;
		c.a = v;
		GetComponent<Renderer>().material.color = c;


	}
    public void Main()
    {
    }
}
