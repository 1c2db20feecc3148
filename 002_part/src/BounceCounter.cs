/*
 * When tracking is on, each collision sends this object's name and impact speed to the connector.
 */
using UnityEngine;

public class BounceCounter : MonoBehaviour
{	
	public UnityDataConnector conn;
	public bool trackBounces = true;
	
	private void OnCollisionEnter (Collision c)
	{		
		if(trackBounces)
			conn.SaveDataOnTheCloud(gameObject.name, c.relativeVelocity.magnitude);		
	}
}
