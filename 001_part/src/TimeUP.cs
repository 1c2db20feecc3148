/*
 * Starts fully transparent. Each frame it moves 0.05 units down z and gains 0.05 alpha, so it is
 * opaque after 20 frames, and it destroys itself after 2 seconds.
 */
using UnityEngine;

[System.Serializable]
public class TimeUP : MonoBehaviour {
	float life = 2;
	float BirthTime;

	public void  Start (){
		BirthTime = Time.time;

		Color c =GetComponent<Renderer>().material.color;
		float v =0;
		c.a = v;
		GetComponent<Renderer>().material.color = c;
	}

	public void  Update (){

		if(Time.time - BirthTime > life)
			Destroy(gameObject);

		Vector3 p = transform.position;
		p.z = transform.position.z -0.05f;
		transform.position = p;

		Color c =GetComponent<Renderer>().material.color;
		float v =GetComponent<Renderer>().material.color.a + 0.05f;
		c.a = v;
		GetComponent<Renderer>().material.color = c;
	}
    public void Main()
    {
    }
}
