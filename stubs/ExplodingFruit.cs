// Stand-in for the exploding-target asset script: Explode() hides the shot target (no effect is drawn).
using UnityEngine;

public class ExplodingFruit : MonoBehaviour
{
    public void Explode() { gameObject.SetActive(false); }
}
