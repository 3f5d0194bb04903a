using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary> 
///  jump point state
///  Install point，used to collision detection，the number of the incident triggered 
///</summary>
public class JumpPointState : MonoBehaviour
{
    public TransmitPoint transmit_point_info = null;
    public string model_file = string.Empty; // transfer to the special effects file 
    protected Rect myNameRect = new Rect(0f, 0f, 0f, 0f);
    protected GameObject headCube = null;
    protected ComponentEngine.PositionComponent localPlayer = null;
    /// <summary>
    /// Player head visible to the camera
    /// </summary>
    protected bool isHeadVisibleToCamera = false;
	// Use this for initialization
    void Start()
    {
        headCube = new GameObject();
        headCube.name = "HeadCube";
        headCube.transform.parent = transform;
        headCube.transform.localPosition = new Vector3(0f, 3.0f, 0f);
    }
	void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject == ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.BaseGameObject && transmit_point_info != null) 
		{
            // Players below the point's required level get a tip and are neither moved nor shown a
            // panel.
            if (transmit_point_info.level > PlayerManager.player.iLevel)
            {
				// level 
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format(S._("角色等级达到{0}级开启"), transmit_point_info.level), CommonText.textColors[7], false));
				return;
			}
			// Open GUI interface
			if(transmit_point_info.iOpenGUIID>0)
			{
				Control.guiManager.OpenGUI(Control.guiManager.GetGUIFromID(transmit_point_info.iOpenGUIID));
			}
			else
			{
				List<TransmitTargetLinker> temp_linker = TransmitManager.GetTransmitPointTargets(transmit_point_info.id);
				// transmission
				if (temp_linker != null && temp_linker.Count > 0)
				{
					// Only the first linked target is used, even when more are listed.
					TransmitManager.GateTransmit(true, transmit_point_info.id, temp_linker[0].target_id, NPCManager.line_id, null);
					// A line id of -1 is taken to mean no waypoint line is in progress, so the
					// stop delegate is unregistered only when one is.
					if (NPCManager.line_id != -1)
					{
                        NPCManager.UnregistWaypointStopDelegate(ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit);
					}
		       }
			}
		}
	}
    void Update()
    {
        if (transmit_point_info == null)
            return;
        // Use the first time the camera hang up I am, would have been lost, need to find the player who
        if (localPlayer == null)
        {
            // The first frame only caches the player and draws nothing.
            localPlayer = PlayerManager.playerPos;
            return;
        }
        // Find the player who failed , or the target I was lost
        if (PlayerManager.playerGameObject == null || localPlayer.Transform == null)
        {
            isHeadVisibleToCamera = false;
            return;
        }
        // Determine whether visible to the camera
        isHeadVisibleToCamera = Utils.IsVisibleFromCamera(headCube.transform.position, Control.sceneManager.mainCamera);
        // I calculated all the points on the table of , but it is not visible from the visual point camera , directly abort
        if (!isHeadVisibleToCamera) return;
        // Hide when the player is more than 35 meters away
        if (Vector3.SqrMagnitude(transform.position - localPlayer.CurrPosition) > 49f * 25f)
        {
            isHeadVisibleToCamera = false;
            return; // Apart from the target
        }

        // Calculate the character ’ s name to display the location
        myNameRect = Utils.GetStringRect(transmit_point_info.name, Camera.main, headCube.transform.position, CommonText.str20middleStyles[0]);
    }
    void OnDestroy()
    {
        // Releases the effect asset named by model_file when the point is destroyed.
        AssetManager.Instance.UnLoadAsset(model_file);
    }
    void OnGUI() // Draw the header UI
    {
        if (!isHeadVisibleToCamera) return;
        // Use UI adaptive
        GUI.matrix = GUIManager.gui_matrix;
        MyGUI.Label(myNameRect, transmit_point_info.name, CommonText.str20middleStyles[0], 1f, default(Color));
    }
}
