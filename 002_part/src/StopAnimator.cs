/*
 * Replays a named animation on a repeating timer, first after startAnimTime and then every
 * nextAnimTime seconds. BottleHit stops it on a hit by disabling the animator and cancelling the
 * repeat.
 */
using UnityEngine;

public class StopAnimator : MonoBehaviour
{
    public Animator animator;
    public string animationName = "Up";
    public float startAnimTime = 0.5f;
    public float nextAnimTime = 0.5f;
    public float animSpeed = 1;
    // Use this for initialization
    void Start()
    {
        animator.speed = animSpeed;
        InvokeRepeating("startAnim", startAnimTime, nextAnimTime);
       

    }
    void startAnim()
    {
        animator.Play(animationName);
    }
    public void stopAnimatorOnGetShot()
    {
        animator.enabled = false;
    }
}
