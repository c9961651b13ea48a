/*
 * While either mouse button is held, the movement axes shift the object along cameraReference's
 * orientation at speeds that ramp up per frame. Mouse motion accumulates yaw and pitch, which are
 * wrapped, clamped and rebuilt into the rotation each frame.
 */
using UnityEngine;

[System.Serializable]
public class FlyCameraSimple : MonoBehaviour
{
	
public		Camera cameraReference;

public float sensitivityX=1f;
public float sensitivityY=1f;
public		float minimumX=-360F;
public		float maximumX=360F;
public		float minimumY=-360F;
public		float maximumY=360F;
public		float rotationX=1f;
public		float rotationY=1f;
		public float lookSpeed=1f;
		public float SpeedX=0.001f;
		public float SpeedY=0.001f;
		public float StepX=0.5f;
		public float StepY=0.5f;
		public float MaxSpeedX=1f;
		public float MaxSpeedY=1f;

		private Color savefog;
public		static int underwater=1;
		private bool wasClicked;
		private bool running;

		public object savey;
		
		public virtual void start()
		{}
		
		public virtual void Update()
		{
			int touches = 0;
			foreach (Touch ua in Input.touches) {
				if (ua.phase != TouchPhase.Ended && ua.phase != TouchPhase.Canceled)
					touches++;
			}

		{

			// Releasing both buttons zeroes the speeds, so each new drag ramps up from a
			// standstill.
			if ( Input.GetMouseButton(0) || Input.GetMouseButton(1) )
				
			wasClicked = true;
			else
				{
				wasClicked = false;
				SpeedX=0;SpeedY=0;
				}
			
			if ( Input.GetMouseButton(1) )
				running=true; 
			else if(Input.GetMouseButton(1))
				running=false;


			if ( wasClicked )
			{
				if (Input.GetAxis( "Vertical" )!= 0)
				{
				float v = Input.GetAxis( "Vertical" );
				transform.localPosition = transform.localPosition + cameraReference.transform.localRotation * new Vector3(0,0, v/underwater) * SpeedY;
				// Speed grows after the move, so each frame moves by the previous frame's speed.
				// For example, StepY 0.5 adds 0.005 per frame, or 0.05 when running, before the
				// clamp below.
				if(running)SpeedY =SpeedY + StepY/10; else SpeedY =SpeedY + StepY/100;
				}

				if (Input.GetAxis( "Horizontal" ) !=0)
				{
				var h = Input.GetAxis( "Horizontal" );
				transform.localPosition = transform.localPosition + cameraReference.transform.localRotation * new Vector3(h/underwater,0,0)  *SpeedX;
				if(running)SpeedX =SpeedX + StepX/10; else SpeedX =SpeedX + StepX/100;
				
				}
				
				{
				// Lerp clamps its t to 1, so once Time.time passes one second this adds exactly
				// the mouse axis times sensitivity.
				rotationX  += Mathf.Lerp(Input.GetAxis("Mouse X"),Input.GetAxis("Mouse X")*sensitivityX,Time.time);
				rotationY  += Mathf.Lerp(Input.GetAxis("Mouse Y"),Input.GetAxis("Mouse Y")*sensitivityY,Time.time);
				Adjust360andClamp();
				KeyLookAround();			
				KeyLookUp();
			}
				// Caps each speed to plus or minus Max/100. With MaxSpeedX 1 that is 0.01, reached
				// after two normal frames at StepX 0.5.
				if(SpeedX> MaxSpeedX/100)SpeedX = MaxSpeedX/100;
				if(SpeedY> MaxSpeedY/100)SpeedY = MaxSpeedY/100;
				if(SpeedX< -MaxSpeedX/100 )SpeedX=-MaxSpeedX/100;
				if(SpeedY<-MaxSpeedY/100) SpeedY = -MaxSpeedY/100;
			}
		}
	
		}
		
		
		public virtual void KeyLookAround()
		{
			Adjust360andClamp();		
			// Replaces the whole rotation with yaw, so it must run before KeyLookUp, which
			// multiplies pitch on top.
			transform.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
		}
		
		
		public virtual void KeyLookUp()
		{
			Adjust360andClamp();	
			transform.localRotation = transform.localRotation * Quaternion.AngleAxis(rotationY, Vector3.left);	
		}

		
		public virtual void Adjust360andClamp()
		{
			// Wraps only once per call, so 365 becomes 5 but 800 becomes 440 and is then clamped
			// to maximumX.
			if(rotationX < -360) rotationX += 360;else if(rotationX > 360) rotationX -= 360;
			if(rotationY < -360) rotationY += 360;else if(rotationY > 360) rotationY -= 360;
					
			rotationX = Mathf.Clamp(rotationX, minimumX, maximumX);
			rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
		}
		
		public virtual void Start () {
			savey=transform.localPosition.y;
			// Make the rigid body not change rotation
   		 	if (rigidbody)
      			rigidbody.freezeRotation = true;
		}
}
