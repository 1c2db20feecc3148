/*
 * Turns the object by touch drag. The first touch left of 80% of the screen width sets yaw and
 * pitch, which are clamped and applied on top of the starting rotation. Sensitivity comes from the
 * "sens" preference.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseLooking : MonoBehaviour
{
	public float sensitivityX = 1.0f;
	public float sensitivityY = 1.0f;
	
	public float minimumX = -360f;
	public float maximumX = 360f;
	public float minimumY = -60f;
	public float maximumY = 60f;

	public float delayMouse = 1f;
	float rotationX;
	private float rotationY;
	float rotationXtemp;
	private float rotationYtemp;
	Quaternion originalRotation;
	float stunY;
	
	Vector2 controllerPositionTemp;
	Vector2 controllerPositionNext;
	public Texture2D tex;
	private Rect bounds;
	private int width;
	GamePlayController gpc;
	void Awake ()
	{
		bounds = new Rect (0, 0, Screen.width / 6, Screen.height);
		// A default of 0.4 is written when the key is missing, so the read in Start always finds a
		// value.
		if (!PlayerPrefs.HasKey ("sens")){
			PlayerPrefs.SetFloat("sens",0.4f);
		}
		Debug.Log ("Mouse looking called");
	}


	void Start ()
	{
		if (GetComponent<Rigidbody>())
		{
			GetComponent<Rigidbody>().freezeRotation = true;
		}
		originalRotation = transform.localRotation;
		print ("Sensy" + PlayerPrefs.GetFloat ("sens"));
		sensitivityX=PlayerPrefs.GetFloat ("sens");
		sensitivityY=PlayerPrefs.GetFloat ("sens");
		gpc = FindObjectOfType<GamePlayController>();
	}
	
	void Update ()
	{
		sensitivityY = sensitivityX;
		// stunY decays a twentieth of the way toward 0 each frame, so 10 becomes 9.5 and then
		// 9.025.
		stunY += (0 - stunY) / 20;
		
		{
			for (int i = 0; i < Input.touchCount; i++) {
				// The break means only the first touch in this area steers, and any further
				// touches are ignored.
				if (Input.GetTouch (i).position.x < Screen.width * 0.8f) {
					if (Input.GetTouch (i).phase == TouchPhase.Began) {
						// Y is flipped to a top-left origin. Resetting the reference when a touch
						// begins keeps a new touch from causing a jump.
						controllerPositionNext = new Vector2 (Input.GetTouch (i).position.x, Screen.height - Input.GetTouch (i).position.y);	
						controllerPositionTemp = controllerPositionNext;
					} else {
						controllerPositionNext = new Vector2 (Input.GetTouch (i).position.x, Screen.height - Input.GetTouch (i).position.y);
						Vector2 tpDelta = controllerPositionNext - controllerPositionTemp;
						
						rotationX = rotationXtemp + tpDelta.x * sensitivityX * Time.deltaTime;
						rotationY = rotationYtemp + -tpDelta.y * sensitivityY * Time.deltaTime; 
						// The reference moves only halfway to the finger each frame, so a single
						// 100 px move feeds deltas of 100, 50, 25 and so on over later frames,
						// about 200 px in total.
						controllerPositionTemp = Vector2.Lerp(controllerPositionTemp, controllerPositionNext, 0.5f);
					}
					break;
				}
			}
			// Yaw that reaches ±360 resets both the current and the stored value to 0.
			if (rotationX >= 360)
			{
				rotationX = 0;
				rotationXtemp = 0;
			}
			if (rotationX <= -360)
			{
				rotationX = 0;
				rotationXtemp = 0;
			}
			
		}
		
		
		rotationX = ClampAngle (rotationX, minimumX, maximumX);
		rotationY = ClampAngle (rotationY, minimumY, maximumY);
		
		Quaternion yQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
		// stunY tilts the pitch only for this frame and is never added into rotationY.
		Quaternion xQuaternion = Quaternion.AngleAxis (rotationY + stunY , Vector3.left);
		
		transform.localRotation = originalRotation * yQuaternion * xQuaternion;
		rotationXtemp = rotationX;
		rotationYtemp = rotationY;
	}
	
	void Stun (float val)
	{
		stunY = val;
	}
	
	
	
	
	static float ClampAngle (float angle, float min, float max)
	{
		
		if (angle < -360F)
			angle += 360F;
		
		if (angle > 360F)
			angle -= 360F;
		
		
		return Mathf.Clamp (angle, min, max);
	}
}
