/*
 * Acts on the assigned parent object rather than on its own: disableObject deactivates it,
 * destroyObject destroys it.
 */
using UnityEngine;

public class AtAnimCall : MonoBehaviour
{
    public GameObject parent;
    void disableObject()
    {
        parent.SetActive(false);
    }
    public void destroyObject()
    {
        Destroy(parent);
    }

}
