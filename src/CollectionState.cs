/*
 * Draws this object's name above it for the local player. When the player is close enough and no
 * collection is running, it also draws an animated collect icon; clicking the icon starts
 * collecting unit_id.
 */
using UnityEngine;
using ComponentEngine;

public sealed class CollectionState : MonoBehaviour 
{	
	public int unit_id = -1;
	
	public void OnGUI()
	{	
		if(DomeSceneCore.Instance.LocalPlayerUnit.IsDead == true )//判断是否死亡
		{
			return;
		}
		
		GUI.matrix = GUIManager.gui_matrix;
		float qsrDis = 0f;
		// If the local player transform is missing, qsrDis stays 0, and both distance checks pass.
		if(DomeSceneCore.Instance.LocalPlayerTrans != null && DomeSceneCore.Instance.LocalPlayerTrans.transform != null)
		{
			qsrDis = (DomeSceneCore.Instance.LocalPlayerTrans.transform.position-this.transform.position).sqrMagnitude;
			//如果离开 消失
			if(qsrDis > 100f)
			{
				return;
			}
		}
		
		if(Camera.main != null)
		{
			// Projects a point half a unit above the object. Screen y is flipped because GUI y
			// grows downward, and dividing by gui_scale matches the scaled GUI.matrix.
			Vector3 point = Camera.main.WorldToScreenPoint(new Vector3(transform.position.x, transform.position.y + 0.5F, transform.position.z));
			point.x = point.x / GUIManager.gui_scale.x;
			point.y = (Screen.height - point.y) / GUIManager.gui_scale.y;
			
			float size = 60 * Utils.scaleX;
			Rect rect = new Rect(point.x - size * 0.5f, point.y - size * 0.5f, size, size);
			MyGUI.Label(new Rect(rect.x - 500, rect.y - size, 1000, 30 * Utils.scaleX), name, CommonText.str24middleStyles[0]);

			// Beyond 5 units (squared distance 25), only the name is shown.
			if(qsrDis > 25f)//如果距离大于5
			{
				return;
			}

			// A value of -1 means no collection is running. Only then is the icon drawn and
			// clickable.
			if(CollectionManager.CollectingUnitID == -1)
			{
				Graphics.DrawFrameTexture(rect, CommonTexture2.CollectIcon, 1, 2, (int)(Time.time * 2f));
			}

			if(CollectionManager.CollectingUnitID == -1)
			{
				if(GUI.Button(rect,string.Empty, GUIStyle.none))
				{
					CollectionManager.StartCollect(true,this.unit_id,null);
					
				}
			}
		}
	}
}
