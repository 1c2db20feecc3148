/*
 * Holds one projectile's hit flag, cleared at Start and set by getHit.
 */
using UnityEngine;

[System.Serializable]
public class Player : MonoBehaviour
{
    public bool isHit;

    public void  Start ()
    {
        isHit = false;

    }

    public  void  getHit (){
        isHit = true;
    }
    public void Main()
    {
    }
}
