/*
 * Counts frames on every Update and, once more than updateInterval real seconds have passed, turns
 * the count into an average frame rate shown in yellow. The text lives on a hidden GameObject that
 * the IsShowFPS setter creates when it is turned on. That object is destroyed when the display is
 * turned off or this component is disabled. The rate keeps being measured while nothing is shown.
 */
using UnityEngine;

public class ShowFps : MonoBehaviour {
	GUIText gui;
	float lastInterval;
	float frames = 0;
	int fps;
	bool isShowFps = false;
    string dispString;
    float updateInterval = 1.0f;

    private float X2 = 2f * Utils.fightGUIScale;
    private float Y45 = 45f * Utils.fightGUIScale;
    private float Y22 = 22f * Utils.fightGUIScale;

	// Use this for initialization
	void Start () {
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}

    void OnDisable()
    {
        if (gui) {
            GameObject.Destroy(gui.gameObject);
        }
    }

	// Update is called once per frame
	void Update () {
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		if( timeNow > lastInterval + updateInterval ) {
			// 90 frames over 1.5 s gives 60; the cast truncates, so 59.9 shows as 59.
			fps = (int)(frames / (timeNow - lastInterval));
            dispString = "<color=yellow>" + fps + "fps </color>";
			if (gui) {
                gui.text = dispString;
                gui.fontSize = (int)(Y22 * GUIManager.gui_scale.x);   
			}
			frames = 0;
			lastInterval = timeNow;
		}
	}

    public bool IsShowFPS
    {
        get { return isShowFps; }
        set
        {
            isShowFps = value;
            if (isShowFps) 
            {
                if (!gui)
				{
					GameObject obj = new GameObject("FPS Display");
					// Not saved and not listed in the hierarchy, so it is destroyed by hand in the
					// else branch and in OnDisable.
					obj.hideFlags = HideFlags.HideAndDontSave;
					obj.transform.position = new Vector3(0, 0, 0);
					gui = obj.AddComponent<GUIText>();
                    gui.font = CommonFont.commonFont;
                    gui.pixelOffset = new Vector2(X2, Y45);
					gui.fontSize = (int)Y22;
					gui.material.color = CommonText.textColors[0];
				}

            }
            else
            {
                if (gui) {
                    GameObject.Destroy(gui.gameObject);
                    gui = null;
                }
            }
        }
    }
}
