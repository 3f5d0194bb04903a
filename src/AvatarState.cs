/*
 * Moves a character with the on-screen joystick and makes it semi-transparent. Start caches
 * components, picks looping move and idle clips by name fragment, and fades every non-particle
 * material to half alpha. Each Update turns the stick into a camera-relative direction and hands
 * Move a target five units ahead, which steps the CharacterController. Releasing the stick runs
 * FinishMove once, through the needToJoyStop flag.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class AvatarState : MonoBehaviour
{
	private float 					fMoveSpeed = 5f;
	private CharacterController 	character;
	private Vector3 				movement;
	private Vector3					targetLocation;
	private	bool					isMoving = false;

	private Transform				trans;
	
	private bool 					needToJoyStop;						// used for joystick stop logic
    
	private string					Animation_Idle;
	private	string					Animation_Move;
	
	private static string[]         COLOR_PROPERTY = new string[]
	{
		"_Color",
		"_MainColor",
		"_Tint Color",
		"_TintColor"
	};
	
	void Start()
	{
		trans = transform;
		character = GetComponent<CharacterController>();
		character.slopeLimit = 90.0f;

        gameObject.layer = 8;

        if (animation != null)
        {
            foreach (AnimationState state in animation)
            {
                string name = state.name;
                // When several clips contain a fragment, the last one enumerated wins.
                if (name.Contains("paobu2"))
                {
                    Animation_Move = name;
                    state.wrapMode = WrapMode.Loop;
                }
                else if (name.Contains("daiji1"))
                {
                    Animation_Idle = name;
                    state.wrapMode = WrapMode.Loop;
                }

            }

            Idle();
        }
		
		//将avatar的材质改透明,避免遮挡摄像机和挡住主角
        Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
		
		//移除动作播放大法特效
		if(renderers == null || renderers.Length <=0)return;
		
		Transform effect_xy = trans.FindChild("xy");
		if(effect_xy != null)
		{
			effect_xy.parent = null;
			Destroy(effect_xy.gameObject);
		}
		
		for(int i=0;i<renderers.Length;i++)
		{
			if(renderers[i] is ParticleSystemRenderer)continue;
			//粒子渲染器没有材质情况
			Material[] mats = renderers[i].materials;
			if( mats == null )continue;
			for(int idex=0; idex<mats.Length;idex++)
			{
				string material_shader_name = (mats[idex].shader).name;
				material_shader_name = material_shader_name.ToLower();
				
				string property_name = string.Empty;
				
				// An opaque shader is replaced by a shader looked up by name, with its color in
				// _MainColor. A shader whose name says transparent or alpha is kept and uses the
				// first COLOR_PROPERTY entry it has, or none.
				if(!material_shader_name.Contains("transparent") && !material_shader_name.Contains("alpha"))
				{
					mats[idex].shader = Shader.Find("TalraLia/Transparent/RimLight");
					property_name = "_MainColor";	
				}
				else
				{
					for( int c = 0; c < COLOR_PROPERTY.Length; ++c)
					{
						if( mats[idex].HasProperty(COLOR_PROPERTY[c]))
						{
							property_name = COLOR_PROPERTY[c];
							break;
						}
					}
				}
				
				if(property_name != string.Empty)
				{
					Color SetColor = mats[idex].GetColor(property_name);
					SetColor.a = 0.5f;
					mats[idex].SetColor(property_name,SetColor);
				}					
			}
		}
	}
	void Update()
	{
        // Both axes under 0.01 count as a released stick; the flag makes FinishMove run on the
        // first released frame only.
        if (Mathf.Abs(InputManager.moveJoystick.position.x) < 0.01f && Mathf.Abs(InputManager.moveJoystick.position.y) < 0.01f)
        {
            if (needToJoyStop)
            {
                FinishMove();
                needToJoyStop = false;
            }
            return;
        }

        movement = Control.sceneManager.mainCameraScript.transform.TransformDirection(
                new Vector3(InputManager.moveJoystick.position.x, 0.0f, InputManager.moveJoystick.position.y));

        // Dropping the vertical part before normalizing keeps full speed on the ground plane
        // whatever the camera pitch.
        movement.y = 0.0f;
        movement.Normalize();

        needToJoyStop = true;
        // The target is 5 units ahead, a squared distance of 25, so Move's 0.1 idle check is not
        // hit from this path.
        targetLocation = trans.position + movement * 5f;
        Move(targetLocation);
	}

    void Move(Vector3 targetPos) 
	{
		// The move clip starts only on the transition into moving, so holding the stick does not
		// restart it each frame.
		if(! isMoving)
		{
			isMoving = true;
			
			if(animation != null && !string.IsNullOrEmpty(Animation_Move))
			{
                animation.Play(Animation_Move);
			}
		}
		
		targetLocation = targetPos;
		movement = targetLocation - trans.position;
		movement.y = 0.0f;
		
		// avoid animation bouncing cause of jitter
		if(movement.sqrMagnitude <= 0.1f)
		{
			Idle();
		}
		
		else {
			trans.forward = movement;
			// Gravity joins the per-second velocity before the deltaTime scaling; e.g. speed 5
			// moves 5 units forward and about 9.81 down per second.
			movement = movement.normalized * fMoveSpeed;
			movement += Physics.gravity;
			movement *= Time.deltaTime;
            character.Move(movement);
		}
	}
	
	void FinishMove()
	{
		isMoving = false;
		
		//animation
		Idle();
	}  
	
	void Idle()
	{
		if(animation != null && !string.IsNullOrEmpty(Animation_Idle))
		{
			animation.Play(Animation_Idle);	
		}
	}

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="speed">当前角色移动速度</param>
    public void InitData(float speed)
    {
        // E.g. a speed of 4 becomes 6 units per second.
        fMoveSpeed = speed * 1.5f;
    }
}
