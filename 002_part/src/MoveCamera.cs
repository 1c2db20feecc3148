/*
 * Flies the camera each late frame from input axes: Vertical along world left, Horizontal along
 * world forward, Fire1 along world up, scaled by speed or ZoomSpeed and frame time.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    public float speed = 3;
    public float ZoomSpeed = 3;


    void LateUpdate()
    {
        float leftRight = Input.GetAxis("Horizontal");
        float forwardBack = Input.GetAxis("Vertical");
        float UpDown = Input.GetAxis("Fire1");


        Vector3 goDirection = transform.forward;
        goDirection.y = 0;


        transform.position += Vector3.left * forwardBack * speed * Time.deltaTime;
        transform.position += Vector3.forward * leftRight * speed * Time.deltaTime;
        transform.position += Vector3.up * UpDown * ZoomSpeed * Time.deltaTime; //Zooms in and out 

    }
}
