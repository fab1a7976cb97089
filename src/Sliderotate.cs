/*
 * Turns drags on the right 65% of the screen into look rotation: yaw goes on this object and
 * clamped pitch on the object named LookObject. Each frame, Update samples up to two moving
 * touches into pre/cur position pairs, then applies their deltas according to axes. Start caches
 * LookObject and loads the saved sensitivity, which OnSliderChange updates and saves.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Sliderotate")]
public class Sliderotate : MonoBehaviour 
{
    public enum RotationAxes 
	{
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public int movedcount = 0;
    
    private float rotationY = 0F;
    public float minimumX = -360.0f;
    public float maximumX = 360.0f;
    private float minimumY = -35.0f;
    private float maximumY = 35.0f;
    private Transform cameratransform;
    private float sensitivityX = 6.0f;
    private float sensitivityY = 6.0f;
    private int touchCount = 0;
    public  bool rotationDisabled = false;
    
    private void OnSliderChange(float val)
    {
        // Maps a slider value from 0 to 1 onto a sensitivity from 1 to 7; for example, 0.5 gives
        // 4. Start reads the same key back, defaulting to 3.2.
        sensitivityX = sensitivityY = 1 + val * 6;
    	PlayerPrefs.SetFloat("Sensitivity", sensitivityX);
    }

private float rotationX;
    private bool isRotating = false;
private bool isRotating1 = false;
    private int rotateCacheTime = 0;
    private float preX = 0F, curX = 0F; 
private float preY = 0F, curY = 0F; 
private float preX1 = 0F, curX1 = 0F; 
private float preY1 = 0F, curY1 = 0F; 
    
    void Update () 
    {
    	//方案3,多手优化
        touchCount = Input.touchCount;
        isRotating = false;
isRotating1 = false;
		// Only touch indices 0 and 1 are tracked, and only while in the Moved phase, so a finger
		// held still adds nothing that frame.
		for (int i = 0; i < Input.touchCount; ++i) 
		{
			if(Input.GetTouch(i).phase == TouchPhase.Moved)
			{
				if(Input.GetTouch(i).position.x >= Screen.width * 0.35)
				{
					Touch touch = Input.GetTouch(i);
					
					if(i == 0)
					{
						// All-zero pre and cur values mark a fresh drag, so the first sample sets
						// both equal and yields a zero delta instead of a jump.
						if(preX == 0 && preY == 0 && curX == 0 && curY == 0)
						{
							preX = curX = touch.position.x;
							preY = curY = touch.position.y;
						}else
						{
							preX = curX;
							curX = touch.position.x;
							preY = curY;
							curY = touch.position.y;
						}
						
						isRotating = true;
					}
					
					if(i == 1)
					{
						if(preX1 == 0 && preY1 == 0 && curX1 == 0 && curY1 == 0)
						{
							preX1 = curX1 = touch.position.x;
							preY1 = curY1 = touch.position.y;
						}else
						{
							preX1 = curX1;
							curX1 = touch.position.x;
							preY1 = curY1;
							curY1 = touch.position.y;
						}
						
						isRotating1 = true;
					}
				}
			}
		}
		
		if(axes == RotationAxes.MouseXAndY)
		{
			if(isRotating && !isRotating1)
			{
				// Pixels are scaled by 0.1 and then by sensitivity, so a 50-pixel drag right at
				// 3.2 adds 16 degrees of yaw. Pitch builds up in rotationY, is clamped to ±35, and
				// is negated on LookObject so that an upward drag looks up.
				float deltaX = (curX - preX) * 0.1f;
	            float deltaY = (curY - preY) * 0.1f;
				
				rotationX = transform.localEulerAngles.y + deltaX * sensitivityX;
	            rotationY += deltaY * sensitivityY;
	            rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
	            transform.localEulerAngles = new Vector3(0, rotationX, 0);
	            cameratransform.localEulerAngles = new Vector3(-rotationY, 0, 0);
			}else if(!isRotating && isRotating1)
			{
				float deltaX1 = (curX1 - preX1) * 0.1f;
	            float deltaY1 = (curY1 - preY1) * 0.1f;
				
				rotationX = transform.localEulerAngles.y + deltaX1 * sensitivityX;
	            rotationY += deltaY1 * sensitivityY;
	            rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
	            transform.localEulerAngles = new Vector3(0, rotationX, 0);
	            cameratransform.localEulerAngles = new Vector3(-rotationY, 0, 0);
			}else if(isRotating && isRotating1)
			{
				// When both fingers move, their deltas are added, so the turn is about twice as
				// fast as with one finger.
				float deltaX = (curX - preX + curX1 - preX1) * 0.1f;
	            float deltaY = (curY - preY + curY1 - preY1) * 0.1f;
				
				rotationX = transform.localEulerAngles.y + deltaX * sensitivityX;
	            rotationY += deltaY * sensitivityY;
	            rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
	            transform.localEulerAngles = new Vector3(0, rotationX, 0);
	            cameratransform.localEulerAngles = new Vector3(-rotationY, 0, 0);
			}else if(!isRotating && !isRotating1)
			{
				//没有触摸时，预设定数据置为0
				preX = curX = preY = curY = 0;
				preX1 = curX1 = preY1 = curY1 = 0;
			}
		}else if(axes == RotationAxes.MouseX)
		{	
			//当屏幕上的手指个数小于等于2个说明通过单指或双指重置对象没有旋转操作则将各参数置为0
			if(touchCount <= 2)
			{
				preX = curX = preY = curY = 0;
				isRotating = false;
				return;
			}
			
			
			// Reached only with three or more touches. It uses finger 0's deltas and applies both
			// pitch and yaw to this object, leaving LookObject unchanged.
			isRotating = true;
			rotateCacheTime = 2;
			
			float deltaX = (curX - preX) * 0.1f;
	  		float deltaY = (curY - preY) * 0.1f;
			
			rotationX = transform.localEulerAngles.y + deltaX * sensitivityX;
	        rotationY += deltaY * sensitivityY;
	        rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
	        transform.localEulerAngles = new Vector3(-rotationY, rotationX , 0);
	        
		} else
		{
			// Any other axes value ignores touch and pitches this object from the "Mouse Y" input
			// axis, keeping its current yaw.
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
	        rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
	        transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
		}
    }
    
    void Start ()
    {
    	// LookObject must exist, because MouseXAndY mode writes its rotation on every drag.
    	cameratransform = GameObject.Find("LookObject").transform;
        
        // Make the rigid body not change rotation
        if (rigidbody)
        {
            rigidbody.freezeRotation = true;
        }
        sensitivityX = sensitivityY = PlayerPrefs.GetFloat("Sensitivity", 3.2f);
    }
}
