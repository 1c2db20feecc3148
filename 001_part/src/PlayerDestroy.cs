/*
 * Destroys each object entering its trigger and first sends ContinueHit or MissHit to the main
 * camera, depending on that object's hit flag.
 */
using UnityEngine;

[System.Serializable]
public class PlayerDestroy : MonoBehaviour {

	public void  Update (){

	}

	public void  OnTriggerEnter ( Collider  other  ){
		if(other.GetComponent<Player>().isHit){
			Camera.main.SendMessage("ContinueHit");
		}else {
			Camera.main.SendMessage("MissHit");
		}
	
		Destroy(other.gameObject);

	}
    public void Main()
    {
    }
}
