/*
 * Rotates the scope view while a touch is held. Drag deltas add to rotationX (yaw) and rotationY
 * (pitch), scaled by the weapon camera's field of view and the aspect multiplier, then clamped and
 * eased with Quaternion.Lerp. OnEnable copies the orientation and the x and y angles from
 * Camfollow.Mee, so switching views keeps the aim. Ishold starts on a touch Began, and the delayed
 * Makefalse clears it 1 s after a finger lifts.
 */
using UnityEngine;
using System;

public class Camrotate : MonoBehaviour
{
	
	Vector3 Targetpos;
	public bool  isTouched;
	float xdiff,ydiff,inix,iniy;
	GameObject init_target;
	GameObject dummyobj_2,dummyobj;
	public static GameObject final_target;

	GameObject hero,hero_parent;
	Vector3 Initrot;
	static int Count =0;
	Vector3 firstpoint, secondpoint;
	float xAngle = 0.0f;
	float yAngle = 0.0f;
	float xAngTemp = 0.0f;
	float yAngTemp = 0.0f;

	public float Speed = 5f;

	Vector3 positions = new Vector3();
     Vector3 angless = new Vector3();
	float offsety=0.03f;
	float offsetx=0.3f;

	public GameObject Camweapon ;

	float Xdiff,Ydiff,Xdiff1,Ydiff1;
	/// <summary>
	/// Static, so shared by every instance. Both are reset at drag start and on disable, and Diff
	/// becomes 10 when a delta moves more than 0.2 from the baseline.
	/// </summary>
	public static float Diff,Prev;
	Camera camweaponcam;
	Player _player;
	public Vector2 DefaultRes = new Vector2(1200, 800);
	float Defaultaspectratio;
	float Multiplier;
	float currentAspectRatio;
	float defaultAspectRatio;
	int Touchid;
	static int countfor=0;
	public float Initialvalue;
	private float rotationY = 0.0f;
	private float rotationX = 0.0f;
	public bool Ishold;
	float Axis_X,Axis_Y;

	void Start () 
	{
		
            // LateUpdate overwrites the sens values with the field of view each frame. A
            // rotationSpeed of 8 closes about 13% of the gap per frame at 60 fps.
            sensX=sensY=50f;
        rotationSpeed = 8f;

		Diff=0;

		Input.multiTouchEnabled=true;

		if(Player.Mee)
		{
			Vector3 Playerrot=Player.Mee.transform.eulerAngles;

		
		// The yaw range is the player's yaw ±100, with minX as the upper bound and maxX as the
		// lower; the clamp passes them as (maxX, minX). Facing 20 gives -80..120.
		minX=Playerrot.y+100;
		
		maxX=Playerrot.y-100;

		}

		
		 camweaponcam= Camweapon.GetComponent<Camera>();
		Multiplier=1f;

		 defaultAspectRatio=(float)Math.Round( DefaultRes.x / DefaultRes.y,3);
		currentAspectRatio =(float) Math.Round(GetComponent<Camera>().aspect,3);


        Multiplier = currentAspectRatio / defaultAspectRatio;
		
	}
	void OnEnable()
	{
		if(Count==0)
		{
			CancelInvoke();
			if(Camfollow.Mee)
			{
			 transform.localEulerAngles=Camfollow.Mee.transform.localEulerAngles;
			}
		}
		else
		{
			CancelInvoke();
			if(Camfollow.Mee)
			{
			 transform.localEulerAngles=Camfollow.Mee.transform.localEulerAngles;
			}
		}
		// Count is static, and both branches above do the same.
		Count=1;

		if(Player.Mee)
		{
			_player=Player.Mee;
		if(Camfollow.Mee)
        {
            rotationX=Camfollow.Mee.x;
        // Negated because LateUpdate applies -rotationY as the pitch.
        rotationY=-Camfollow.Mee.y;
        }


		}
	}
	 void OnDisable() 
	 {
	 	Diff=0;
	} 
	void LateUpdate()
	{
		// The view freezes while dead or timed out.
		if(_player.Isplayerdead||_player.Istimeout)
		{
			return;
		}

		sensX=sensY=camweaponcam.fieldOfView;

		for (int i = 0; i < Input.touchCount; ++i) 
		{
			if (Input.GetTouch(i).phase == TouchPhase.Began)
			{
				Ishold=true;
						CancelInvoke("Makefalse");
						Prev=rotationX;
						Diff=0;
					Xdiff=Input.GetTouch(i).deltaPosition.x;
					Ydiff=Input.GetTouch(i).deltaPosition.y;
				 Touchid=Input.GetTouch(i).fingerId;

			}
			// Every touch present adds its delta. Each held frame cancels any pending Makefalse,
			// so the release timer only runs after a lift.
			if(Ishold)
				{
					CancelInvoke("Makefalse");
						Prev=rotationX;
						Diff=0;
					// FOV 60 with a 10 px drag gives 10*60/200 = 3 degrees; FOV 10 gives 0.5. FOV
					// at most 5 falls to the fixed 0.02 factor.
					if(camweaponcam.fieldOfView>=40)
					{
					 rotationX +=Input.GetTouch(i).deltaPosition.x*Multiplier*(camweaponcam.fieldOfView/200f);
					 rotationY +=Input.GetTouch(i).deltaPosition.y*Multiplier*(camweaponcam.fieldOfView/200f);

					}
					else if((camweaponcam.fieldOfView>30)&&(camweaponcam.fieldOfView<40))
					{
					 rotationX +=Input.GetTouch(i).deltaPosition.x*Multiplier*(camweaponcam.fieldOfView/200f);
					 rotationY +=Input.GetTouch(i).deltaPosition.y*Multiplier*(camweaponcam.fieldOfView/200f);

					}
					else if((camweaponcam.fieldOfView>10)&&(camweaponcam.fieldOfView<=30))
					{
					 rotationX +=Input.GetTouch(i).deltaPosition.x*Multiplier*(camweaponcam.fieldOfView/200f);
					 rotationY +=Input.GetTouch(i).deltaPosition.y*Multiplier*(camweaponcam.fieldOfView/200f);

					}
					else if((camweaponcam.fieldOfView>5)&&(camweaponcam.fieldOfView<=10))
					{
					 rotationX +=Input.GetTouch(i).deltaPosition.x*Multiplier*(camweaponcam.fieldOfView/200f);
					 rotationY +=Input.GetTouch(i).deltaPosition.y*Multiplier*(camweaponcam.fieldOfView/200f);

					}
					 else
					{
					rotationX += Input.GetTouch(i).deltaPosition.x*Multiplier*0.02f;
					 rotationY += Input.GetTouch(i).deltaPosition.y*Multiplier*0.02f;
					}
					

					Xdiff1 = Input.GetTouch(i).deltaPosition.x*Multiplier;
					Ydiff1 = Input.GetTouch(i).deltaPosition.y*Multiplier;

					Xdiff1=Xdiff1-Xdiff;
					Ydiff1=Ydiff1-Ydiff;

					if((Mathf.Abs(Xdiff1) > .2f)||(Mathf.Abs(Ydiff1)>.2f))
					{
						
						Diff=10;
					}

					rotationX=Mathf.Clamp(rotationX,maxX,minX);
					// Pitch stays within ±50 degrees.
					rotationY=Mathf.Clamp(rotationY,-50f,50f);
					
				}else
				{
					if (Input.GetTouch(i).phase == TouchPhase.Moved)
					{
						
						CancelInvoke("Makefalse");
						Invoke("Makefalse",0.1f);
					}
				}
				 if ((Input.GetTouch(i).phase == TouchPhase.Ended) || (Input.GetTouch(i).phase == TouchPhase.Canceled))
							 {
								{
										CancelInvoke("Makefalse");
										Invoke("Makefalse",1.0f);
								}
								}
		}
		// The rotation eases only while Ishold is set, so turning stops once Makefalse fires.
		if(Ishold)
		{
			if(camweaponcam.fieldOfView>=40)
				{
					transform.rotation =Quaternion.Lerp( transform.rotation, Quaternion.Euler(-rotationY,rotationX,0), rotationSpeed * Time.deltaTime);
				}
				else if(camweaponcam.fieldOfView>10)
				{
				transform.rotation= Quaternion.Lerp( transform.rotation, Quaternion.Euler(-rotationY,rotationX,0), rotationSpeed * Time.deltaTime);
				}
				else
				{
					transform.rotation=Quaternion.Lerp(transform.rotation, Quaternion.Euler(-rotationY,rotationX,0), rotationSpeed * Time.deltaTime);
				}
				
		}

	}

	/// <summary>
	/// Wraps by at most one turn, then clamps to min..max.
	/// </summary>
	public static float ClampAngle(float angle,float min,float max)
    {
		if(angle<-360f)
		{
		angle+=360f;
		}
		if(angle >360f)
		{
			angle-=360f;
		}
		return Mathf.Clamp(angle,min,max);
    }
	void Makefalse()
	{
		Ishold=false;
	}
	public static bool controlsActive = true;

	public float minX = -100f;
	public float maxX = 100f;

	public float minY = -45f;
	public float maxY = 45f;

    public float sensX = 100.0f;
	public float sensY = 100.0f;

	private float rotationSpeed = 3.0f;


	
}
