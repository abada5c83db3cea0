/*
 * Moves and zooms the main camera. Update turns a two-finger pinch into a zoom value. LateUpdate
 * maps zoom to field of view and steers the camera toward the average of the points AddTarget
 * collected this frame, or a fixed target in static mode. It then clamps the position to limits
 * that depend on device and orientation. Targets are cleared on every LateUpdate, so callers must
 * add them each frame before it runs.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
	public static CameraControl		instance;
	
	Vector3 zero_pos;
	/// <summary>
	/// Ten slots, refilled every frame.
	/// </summary>
	Vector3[] targets;
	int targets_no;

	// zoom
	private bool twoTouches; 		// track state of multitouch
    private float touch_distance;   // distance between two finger touches

	public float zoom=0;

	// cel kamery statycznej
	[HideInInspector]
	public Vector3 static_camera_target;

	#region Awake()
	void Awake ()
	{
		if (instance != null)
		{
			Debug.Log("Error:  Already an instance of a manager.  Should only be one", this);
		}
		instance = this;
        targets = new Vector3[10];
        targets_no = 0;
	}
	#endregion

	#region Start()
	void Start ()
	{
		zero_pos = transform.position;		
	}
	#endregion

	#region Update
	/// <summary>
	/// Needs two touches on consecutive frames. The first frame records the spread; later frames
	/// add 0.0021 zoom per pixel of change (0.07 × 0.03), e.g. spreading 100 px raises zoom by
	/// 0.21.
	/// </summary>
	void Update () 
	{
		// zoom - przyblizanie
        if (twoTouches && Input.touchCount == 2) // trwaja dwa zamachniecia i byly juz na ekranie
		{
            // monitor distance between two touches
			float current_distance = Vector2.Distance(iPhoneInput.touches[0].position, iPhoneInput.touches[1].position);
			
            // diff between current distance and past distance
			zoom = Mathf.Lerp(zoom,zoom + (current_distance - touch_distance) * 0.07f,0.03f);
			
            // update distance for next frame
			touch_distance = current_distance;
			
		}
        if (Input.touchCount == 2 && !twoTouches) // dwa sa, ale ich jeszcze nie bylo
        {
            twoTouches = true;
            touch_distance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
        }
        // Any other touch count ends the pinch, so the next two-finger start sets a new baseline
        // distance.
        if (Input.touchCount != 2 && twoTouches) // duch uciekl
        {
            twoTouches = false;
        }
	}
	#endregion

	#region LateUpdate()
	void LateUpdate ()
	{		
		// Zoom 0 to 2 gives a field of view of 16 down to 10 degrees (14.6 down to 8.6 in non-iPad
		// landscape).
		zoom = Mathf.Clamp(zoom,0, 2);

		if (Platform.Instance.iPad)		
		{
			if (Camera.main.pixelWidth < Camera.main.pixelHeight)
			{
				Camera.main.fov = 16 - zoom * 3;
			}
			else
			{
				Camera.main.fov = 16 - zoom * 3;
			}			
		}
		else
		{
			if (Camera.main.pixelWidth < Camera.main.pixelHeight)
			{
				Camera.main.fov = 16 - zoom * 3;
			}
			else
			{
                Camera.main.fov = 14.6f - zoom * 3;
			}
		}
		
		// update camera		
		// SaveGame.CameraType - 0 dynamic, 1 static front
		Vector3 target = Vector3.zero;
		// Dynamic mode averages this frame's targets and keeps the start z. It stores the result
		// in static_camera_target, so switching to static holds the last view.
		if (SaveGame.CameraType == 0)
		{ // Dynamic
			if (targets_no > 0)
			{
				for (int i=0;i!=targets_no;i++)
				{
					target += targets[i];
				}
				target /= targets_no;
			}
			target.z = zero_pos.z;
			
			static_camera_target = target;
		}
		if (SaveGame.CameraType == 1)
		{ // Static	
			// target is zero here, so the Lerp halves static_camera_target and doubling x restores
			// it: (4, 10) becomes (4, 5).
			target = Vector3.Lerp (target, static_camera_target, 0.5f);
			target.x *= 2.0f;
			target.z = zero_pos.z;
		}
		
		// Eases 3% of the way per frame; targets_no is then reset, so stale targets never carry
		// over.
		transform.position = Vector3.Lerp(transform.position,target,0.03f);
		targets_no = 0;
		Vector3 current_pos = transform.position;
		
		// iPad limits ignore zoom and fix y at 18.5; landscape also fixes x at 0.
		if (Platform.Instance.iPad)		
		{
			if (Camera.main.pixelWidth < Camera.main.pixelHeight)
			{
				current_pos.x = Mathf.Clamp(current_pos.x,-16,16);
				current_pos.y = Mathf.Clamp(current_pos.y,18.5f, 18.5f);
			}
			else
			{
				current_pos.x = Mathf.Clamp(current_pos.x,-0,0);
				current_pos.y = Mathf.Clamp(current_pos.y,18.5f, 18.5f);
			}			
		}
		else
		{
            // Phone limits widen with zoom: in landscape at zoom 1, x stays within ±5 and y within
            // 14.5 to 26.5.
            if (Camera.main.pixelWidth < Camera.main.pixelHeight)
            {
                current_pos.x = Mathf.Clamp(current_pos.x, -19 - zoom * 3.5f, 19 + zoom * 3.5f);
                current_pos.y = Mathf.Clamp(current_pos.y, 18.5f - zoom * 3.5f, 18.5f + zoom * 3.5f);
            }
            else
            {
                current_pos.x = Mathf.Clamp(current_pos.x, -0 - zoom * 5, 0 + zoom * 5);
                current_pos.y = Mathf.Clamp(current_pos.y, 18.5f - zoom * 4, 22.5f + zoom * 4);
            }
		}

		transform.position = current_pos;
	}
	#endregion
	
	#region AddTarget()
	/// <summary>
	/// The count is capped at 9, so only the first nine targets of a frame enter the average; later
	/// ones just overwrite slot 9.
	/// </summary>
	public void AddTarget (Vector3 target)
	{
		targets[targets_no] = target;
		targets_no ++;
		targets_no = Mathf.Clamp(targets_no,0,9);
	}
	#endregion
}
