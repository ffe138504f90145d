/*
 * Runs an orbit camera that follows the player and is steered by one dragging finger, plus
 * scripted camera moves. Update picks the drag finger, records its id and calls Rotatearound each
 * frame. Rotatearound adds to the yaw x and the pitch y, clamps them, and eases the camera to a
 * shoulder offset behind the target, pulled in by a linecast. LateUpdate runs after that and
 * overrides the position for running, bomb planting, close-up, death and timeout, and calls
 * Resetcamera or Resetcamera1 while Isreset or Initialsetpos is set. Setposnow and Enableisreset
 * raise those flags for a fixed time through Invoke. Awake publishes the instance in Mee, and
 * OnEnable, which runs before Start, sets _player that Start reads.
 */
using UnityEngine;
using System;

public class Camfollow : MonoBehaviour
{
	/// <summary>
	/// Orbit radius. Rotatearound changes it with the scroll wheel within distanceMin..distanceMax,
	/// and Resetcamera1 uses it as a world z offset.
	/// </summary>
	public float distance = 5f;
	public float xSpeed = 120f;
	public float ySpeed = 120f;

	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;

	/// <summary>
	/// Yaw limits in degrees. OnEnable and Resetcamera1 replace them with the player's facing ±90.
	/// </summary>
	public float XMinlimit = -120f;
	public float Xmaxlimit = 120;

	public float distanceMin = .5f;
	public float distanceMax = 15f;

	/// <summary>
	/// Set in Awake. Camrotate reads this camera's rotation and x, y through it.
	/// </summary>
	public static Camfollow Mee;
	public GameObject Targetobj;
	Vector3 Targetpos;
	Vector3 Initrot, Initpos, Resetpos;
	Rigidbody rigidbodyobj;

	
	[HideInInspector]
	public float x ;
	[HideInInspector]
	public float y ;

	float Speed =2.5f;
	GameObject Campostion;

	/// <summary>
	/// Diff is 0 at drag start and on disable, and becomes 10 once the drag finger moves past the
	/// threshold; Prev holds x at drag start.
	/// </summary>
	public float Diff,Prev;
	bool Isreset,Initialsetpos;
	Vector3 Playerrot;
	int layerMaskval;
	/// <summary>
	/// Multiplier = current aspect / (DefaultRes.x / DefaultRes.y), each rounded to 3 places.
	/// 1200/800 gives 1.5, and a 16:9 screen gives 1.778, so Multiplier ≈ 1.185 and drags turn
	/// farther on wider screens.
	/// </summary>
	public Vector2 DefaultRes = new Vector2(1200, 800);
	float Defaultaspectratio;
	float Multiplier;
	float currentAspectRatio;
	float defaultAspectRatio;
	public float RotateAmount = 15f;
	Player _player;
	int Touchid;
	public Vector3 Camtostartpos;
	float Xdiff,Ydiff,Xdiff1,Ydiff1;
	bool Isclicked;
	Vector3 Resetcampos;
	/// <summary>
	/// Sideways shoulder offset: ±0.75 by the player's move side, or 0.5 in sniper mode.
	/// </summary>
	float Camval;
	
	void Awake()
	{
		Mee=this;
	}
	void Start()
	{
		// Overrides the inspector speeds. At 60, each pixel of horizontal delta adds 60/4 × 0.02 ×
		// distance = 0.3 × distance degrees, times Multiplier.
		xSpeed=ySpeed=60;
		rigidbodyobj = GetComponent<Rigidbody>();
		
		// Make the rigid body not change rotation
		if(rigidbodyobj != null)
		{
			rigidbodyobj.freezeRotation = true;
		}
		// The linecast mask is the bitwise complement of this constant, so occlusion is tested
		// against the layers outside it.
		layerMaskval = 32257;
		layerMaskval = ~layerMaskval;

		if(!Leveltarget.Mee.Issnipermode)
		{
			if(_player.Movestring=="CanmoveLeft")
			{
				Camval=0.75f;
			}
			else
			{
				Camval =-0.75f;
			}
		}
		else
		{
		
				Camval=0.5f;
				
		}
		Multiplier=1f;
		Targetobj=_player.transform.gameObject;


		
		 defaultAspectRatio=(float)Math.Round( DefaultRes.x / DefaultRes.y,3);
		// Requires a Camera component on this object.
		currentAspectRatio =(float) Math.Round(GetComponent<Camera>().aspect,3);


        Multiplier = currentAspectRatio / defaultAspectRatio;

	}
	void OnEnable()
	{
	
	if(Player.Mee)
	{
		_player=Player.Mee;
	}
		Playerrot=_player.transform.eulerAngles;

		// The limits center on the player's yaw: facing 30 gives -60..120.
		XMinlimit=Playerrot.y-90f;
		Xmaxlimit=Playerrot.y+90f;
	}
	 void OnDisable() 
	 {
	 	Diff=0;
	} 
	

	

	

	/// <summary>
	/// The state blocks are checked in order, so a later match overrides a position set earlier in
	/// the same frame. Lerp with factor speed × deltaTime closes a fraction of the gap: at 60 fps,
	/// Speed 2.5 closes about 4% per frame.
	/// </summary>
	void LateUpdate()
	{
		Targetpos=Targetobj.transform.position;
		if((!_player.Isbombplanting)&&(!_player.Iscamclose))
		{
			if(_player.Isrunning)
			{
				// While running, follows the camera point picked by the player's Randomcamval
				// index.
				transform.position=Vector3.Lerp(transform.position,_player.Campos[_player.Randomcamval].transform.position,Speed*Time.deltaTime);
				transform.LookAt(Targetobj.transform);
			}
		}

		if(Isreset)
			{
					Resetcamera();
				
			}
			if(Initialsetpos)
			{
					Resetcamera1();
				
			}
			
		
		if(_player.Isbombplanting)
		{
			
				transform.position=Vector3.Lerp(transform.position,_player.Bombcampos.transform.position,2f*Time.deltaTime);
				Vector3 Target=Targetobj.transform.position;
				 // Aims 1 unit below the target's pivot.
				 transform.LookAt(new Vector3(Target.x,Target.y-1f,Target.z));
			
			
		}
		if(_player.Isplayerdead)
		{
			transform.position=Vector3.Lerp(transform.position,_player.Deadcampos.transform.position,7.5f*Time.deltaTime);
			Vector3 Target=Targetobj.transform.position;
			// Aims at a point 2 units toward -z from the target.
			transform.LookAt(new Vector3(Target.x,Target.y,Target.z-2f));

		}
		if(_player.Iscamclose)
		{
			transform.position=Vector3.Lerp(transform.position,_player.Bombcamclose.transform.position,5f*Time.deltaTime);

			transform.LookAt(Targetobj.transform);

		}
		if(_player.Istimeout)
		{
			transform.position=Vector3.Lerp(transform.position,_player.Spotcampos.transform.position,1f*Time.deltaTime);

			transform.LookAt(Targetobj.transform);

		}
			
		
		
		
		
	}
	void Update () 
	{
		// Input is read only while alive, not timed out, and not paused (timeScale 0 blocks it).
		if(!_player.Isplayerdead&&!_player.Istimeout&&Time.timeScale>0)
		{
					if(Level2help.Mee)
					{
						// The camera ignores touches until Level2help has reached help step 4.
						if(Level2help.Mee.Helpcount<4)
						{
							return;
						}
					}
					if (Input.touchCount >= 0) 
						{

						for (var i = 0; i < Input.touches.Length; i++) 
							{
								if (Input.GetTouch(i).phase == TouchPhase.Began&&!Isclicked)
								{

									// A drag can only start while the player is idle, not planting
									// and not dead, and no other finger is dragging.
									if(!_player.Isrunning&&!_player.Isbombplanting&&!_player.Isplayerdead&&!_player.Isbombplace&&!_player.Istimeout)
									{
										Isclicked=true;
										Prev=x;
										Diff=0;
										// The first delta of the drag is the baseline that later
										// deltas are compared with.
										Xdiff=Input.GetTouch(i).deltaPosition.x;
										Ydiff=Input.GetTouch(i).deltaPosition.y;
										Touchid=Input.GetTouch(i).fingerId;
									}
									


								}

								// Only the finger that began the drag steers it.
								if(Isclicked&&Input.GetTouch(i).fingerId==Touchid)
								{
									Xdiff1=Input.GetTouch(i).deltaPosition.x;
									Ydiff1=Input.GetTouch(i).deltaPosition.y;
									Xdiff1=Xdiff1-Xdiff;
									Ydiff1=Ydiff1-Ydiff;
									
									// Once any delta differs from the baseline by more than 0.45
									// px, Diff stays 10 until the next drag start or disable.
									if((Mathf.Abs(Xdiff1) > .45f)||(Mathf.Abs(Ydiff1) > .45f))
									{
										
										Diff=10;
										
									}

									// Runs every frame the drag finger is down, even when it is
									// still, so the camera keeps easing toward its goal.
									Rotatearound();
								}
								
							 if ((Input.GetTouch(i).phase == TouchPhase.Ended) || (Input.GetTouch(i).phase == TouchPhase.Canceled))
							 {
								 // Any ending touch stores Initrot, but only the drag finger
								 // clears Isclicked.
								 if(Input.GetTouch(i).fingerId==Touchid){Isclicked=false;}
								 Initrot=transform.localEulerAngles;
								 if(Level1help.Mee)
									{
                                    // Tutorial hook: at help step 1, lifting a finger moves to
                                    // step 2 unless Isnow is set.
                                    if(Level1help.Mee.Helpcount==1)
                                        {
                                            if(!Level1help.Mee.Isnow)
                                            {
                                                Level1help.Mee.Checkhelp(2);
                                            }

                                        }
									}
							 }
							 
							}
						}
		}

	}
	
	/// <summary>
	/// Orbits around the target from the dragging finger's delta. It sets the shoulder offset first
	/// so the offset matches the current move side.
	/// </summary>
	void Rotatearound()
	{
	
		if(!Leveltarget.Mee.Issnipermode)
		{
			if(_player.Movestring=="CanmoveLeft")
						{
							Camval=0.75f;
						}
						else
						{
							Camval =-0.75f;
						}
		}
		else
		{
		
		
				Camval=0.5f;
				
		}


			 if (Targetobj) 
		{
		
			for (int i = 0; i < Input.touchCount; ++i) 
         {
          if(Input.GetTouch(i).fingerId!=Touchid) continue;
               // Example with delta.x 10, xSpeed 60, distance 5 and Multiplier 1: 10 × 15 × 5 ×
               // 0.02 = 15 degrees of yaw. Pitch has no distance factor, so delta.y 10 gives 3
               // degrees, subtracted from y.
               x += Input.GetTouch(i).deltaPosition.x * ((xSpeed/4f)) *distance* 0.02f *Multiplier;
			 y -= Input.GetTouch(i).deltaPosition.y * ((ySpeed/4f)) * 0.02f*Multiplier;
			
			} 

			// ClampAngle wraps the pitch by at most one turn before clamping; yaw is clamped
			// directly.
			y = ClampAngle(y, yMinLimit, yMaxLimit);	
			x = Mathf.Clamp(x, XMinlimit, Xmaxlimit);
			Quaternion rotation = Quaternion.Euler(y, x, 0);
		// Each unit of scroll axis moves the camera 5 units, kept within 0.5..15.
		distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel")*5, distanceMin, distanceMax);

		RaycastHit hit;
		// If something on the masked layers lies between the target and the camera, the camera
		// comes no farther than the hit this frame. This pulls it in front of the blocker, and
		// distance is kept for when the view is clear again.
		float Camdistance=distance;
		if (Physics.Linecast(Targetobj.transform.position, transform.position, out hit,layerMaskval)) 
		{
			Camdistance=Math.Min(distance,hit.distance);
		}
		// Local offset: Camval sideways, 0.3 up, Camdistance behind, then rotated by pitch and yaw.
		Vector3 new_negDistance = new Vector3(Camval, 0.3f, -Camdistance);
		Vector3 new_position = (rotation * new_negDistance) + Targetobj.transform.position;

		 // With factor 15 × deltaTime the camera closes about a quarter of the gap per frame at 60
		 // fps. Below 15 fps the factor reaches 1 and it snaps.
		 transform.rotation = Quaternion.Lerp( transform.rotation, rotation, 15*Time.deltaTime);

            transform.position = Vector3.Lerp(transform.position, new_position,15* Time.deltaTime);
		
		// Resetcamera1 rebuilds its position from this local offset.
		Resetpos=new_negDistance;
		Resetcampos=new_position;
	
	}

	}

	/// <summary>
	/// Wraps by one turn, then clamps. For example, -370 becomes -10, which stays -10 for the range
	/// -20..80.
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

	/// <summary>
	/// Places the camera like Rotatearound but without input and with a slower factor of 8.
	/// LateUpdate calls it while Isreset is set.
	/// </summary>
	public void Resetcamera()
	{
		if(!Leveltarget.Mee.Issnipermode)
		{
			if(_player.Movestring=="CanmoveLeft")
						{
							Camval=0.75f;
						}
						else
						{
							Camval =-0.75f;
						}
		}
		else
		{
		
			
				Camval=0.5f;
			
		}
 Quaternion rotation = Quaternion.Euler(y, x, 0);
    
		RaycastHit hit;
		float Camdistance=distance;
		if (Physics.Linecast(Targetobj.transform.position, transform.position, out hit,layerMaskval)) 
		{
			Camdistance=Math.Min(distance,hit.distance);
		}
		Vector3 new_negDistance = new Vector3(Camval, 0.3f, -Camdistance);

        Vector3 new_position = (rotation * new_negDistance) + Targetobj.transform.position;

		 transform.rotation = Quaternion.Lerp( transform.rotation, rotation, 8*Time.deltaTime);

            transform.position = Vector3.Lerp(transform.position, new_position,8* Time.deltaTime);
		
		
	
	
	}
	public void Resetcamera1()
	{
		if(!Leveltarget.Mee.Issnipermode)
		{
			if(_player.Movestring=="CanmoveLeft")
						{
							// Here the signs are the reverse of the other methods: left gives
							// -0.75.
							Camval=-0.75f;
						}
						else
						{
							Camval =0.75f;
						}
		}
		else
		{
			
				Camval=0.5f;
				
		}
		
	Playerrot=_player.transform.eulerAngles;


		XMinlimit=Playerrot.y-90f;

		Xmaxlimit=Playerrot.y+90f;
		

		 // Yaw is taken relative to the player's facing, so x 0 with facing 30 gives 30. The
		 // rotation is set at once, without easing.
		 Quaternion rotation = Quaternion.Euler(y, x+Playerrot.y, 0);
		 transform.rotation=rotation;

		
		Vector3 new_position = (rotation * Resetpos) + Targetobj.transform.position;
		
		if(Checkwaypoints.Mee)
		{
			if(Checkwaypoints.Mee.Playercount==0)
			{
			 	// Playercount 0 puts the camera distance toward -z, and Playercount 1 puts it
			 	// toward +z. Other counts, or no Checkwaypoints, leave the position unchanged.
			 	transform.position=Vector3.Lerp(transform.position,new Vector3(new_position.x+Camval,new_position.y+0.3f,new_position.z-distance), 2.5f*Time.deltaTime);

			}
		}
		
		if(Checkwaypoints.Mee)
		{
			if(Checkwaypoints.Mee.Playercount==1)
			{
			 	transform.position=Vector3.Lerp(transform.position,new Vector3(new_position.x+Camval,new_position.y+0.3f,new_position.z+distance), 2.5f*Time.deltaTime);

			}
		}

		 

	}
	/// <summary>
	/// Resetcamera1 runs in every LateUpdate for 1 second, then Disablenow ends it.
	/// </summary>
	public void Setposnow()
	{
		Initialsetpos=true;
		Invoke("Disablenow",1.0f);


	}
	/// <summary>
	/// Copies the settled angles into x and y before enabling controls, so the first drag continues
	/// from the current view. Euler angles come in 0..360, so yaw is taken within 180 of the
	/// player's facing and pitch within 180 of level, the ranges the drag clamps them to.
	/// </summary>
	void Disablenow()
	{
		 Initialsetpos=false;
		Initrot=transform.localEulerAngles;
		Initpos=transform.position-Targetobj.transform.position;
		Vector3 angles = transform.eulerAngles;
		// Example: yaw 350 with facing 10 differs by 340, so it becomes -10. Pitch 350 likewise
		// becomes -10.
		if(angles.y-Playerrot.y>180f) angles.y-=360f;
		if(angles.y-Playerrot.y<-180f) angles.y+=360f;
		if(angles.x>180f) angles.x-=360f;
    x = angles.y;
    y = angles.x;

    // The UI controls turn on only after the camera has settled.
    UIcontrol.Mee.Enablecontrols();

	}
	 public void OrbitCamera()
    {
     	Vector3 target=Targetobj.transform.position;
        // The mouse axes are scaled by RotateAmount into degrees.
        float y_rotate = Input.GetAxis("Mouse X") * RotateAmount;
        float x_rotate = Input.GetAxis("Mouse Y") * RotateAmount;

        OrbitCamera(target, y_rotate, x_rotate);
    }

    public  void OrbitCamera(Vector3 target, float y_rotate, float x_rotate)
    {
        Vector3 currEulerAngles = transform.eulerAngles;
        // Roll is cleared first. The camera then orbits the target about world up and about -x,
        // and LookAt turns it back to face the target.
        currEulerAngles.z = 0;
        transform.eulerAngles = currEulerAngles;

        transform.RotateAround(target, Vector3.up, y_rotate);
        transform.RotateAround(target, Vector3.left, x_rotate);

        transform.LookAt(target);
    }

    public void Enableisreset()
    {
		Isreset=true;
		// Each call schedules its own clear, so with repeated calls the first one to fire ends the
		// reset.
		Invoke("Makeisresetfalse",0.2f);
	}

	void Makeisresetfalse()
	{
		Isreset=false;
	}
	
	
	
}
