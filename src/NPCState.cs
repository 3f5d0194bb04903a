/*
 * Drives one NPC in the scene. Awake creates the NPC data object bound to this component. Start
 * builds the speech-bubble style, attaches child objects (task flag, head anchor, blob shadow,
 * selection halo) and picks up to two idle clips. Update refreshes the squared distance to the
 * local player every tenth frame, shows or hides the model based on that distance, switches idle
 * clips every 10 s and turns the NPC back after FaceToPlayer. OnGUI draws the name, a speech
 * bubble or a portrait above the head anchor. Other code calls ClickNpc, FaceToPlayer,
 * SetHeadStatus and SetSelected.
 */
using System;
using UnityEngine;

public class NPCState : MonoBehaviour, IMonoBehaviour
{
    CharacterController character;
    Vector3 oldDir;
    public Transform tf;
    Transform cameraTF;
    public GameObject taskFlag;
    GameObject headCube;
    public GameObject selectHalo;
    GameObject shadow;
    Texture2D headTexture;
    /// <summary>
    /// Set by FaceToPlayer. Update restores oldDir once the squared distance passes 9, which is 3
    /// units.
    /// </summary>
    bool isFaceToPlayer = false;
    SkinnedMeshRenderer[] skinRenderer;
    GUIStyle talkBg;

    /// <summary>
    /// Counts frames so that the distance is recomputed only every tenth one.
    /// </summary>
    int frameCount = 0;

    //显示的属性
    float animationTime;
    int currentAnimation;

    /// <summary>
    /// Holds up to two idle clip names. The second stays null if only one is found.
    /// </summary>
    string[] animationName;
    public NPC npc;
    /// <summary>
    /// Computed in Start from the texture size times fightGUIScale. X is half the width so the
    /// portrait is centred over the head.
    /// </summary>
    float headTextureX, headTextureY, headTextureWidth, headTextureHeight;
    float len;
    bool isShowTaskFlag;
    private GameObject localPlayer;

    /// <summary>
    /// Used as the name label's height and as the width of each character unit when measuring the
    /// name.
    /// </summary>
    float size = 22f * Utils.scaleX;
    int X_4 = (int)(4f * Utils.fightGUIScale);
    float X_60 = 60f * Utils.fightGUIScale;
    float X_110 = 110f * Utils.fightGUIScale;

    void Awake()
    {
        npc = new NPC(this);
    }

    void Start()
    {
        talkBg = new GUIStyle();
        talkBg.normal.background = Resource.LoadUI("ui_fuben_juesejieshaokuang", typeof(Texture2D));
        talkBg.padding = new RectOffset(X_4, X_4, X_4, X_4);
        talkBg.normal.textColor = Color.white;
        talkBg.wordWrap = true;
        talkBg.alignment = TextAnchor.UpperLeft;
        talkBg.font = CommonFont.commonFont;
        talkBg.fontSize = CommonFont.Size24;
        talkBg.fixedWidth = 138f * Utils.fightGUIScale;

        tf = transform;

        character = GetComponent<CharacterController>();
        skinRenderer = GetComponentsInChildren<SkinnedMeshRenderer>();

        InitHeadInfo();
        InitAnimation();

        localPlayer = PlayerManager.playerGameObject;

        if (localPlayer != null)
        {
            // Gives sqr_dist a real value before the first ten-frame refresh in Update.
            npc.sqr_dist = (localPlayer.transform.position - tf.position).sqrMagnitude;
        }

        gameObject.layer = 11;

        if (npc.strPhoto != null && !npc.strPhoto.Equals(string.Empty))
        {
            headTexture = Resource.GetIcon(npc.strPhoto, 1, 1, false, false);
        }

        if (headTexture != null)
        {
            headTextureX = headTexture.width / 2 * Utils.fightGUIScale;
            headTextureY = headTexture.height * Utils.fightGUIScale;

            headTextureWidth = headTexture.width * Utils.fightGUIScale;
            headTextureHeight = headTexture.height * Utils.fightGUIScale;
        }

        // Width of the name label in GUI units, based on the GameObject's name. OnGUI uses it to
        // centre the label.
        len = Utils.GetTextLength(name) * size;
    }

    void InitHeadInfo()
    {
        taskFlag = (GameObject)GameObject.Instantiate(Resource.GetPrefab("mission_flag"));
        if (taskFlag != null)
        {
            taskFlag.transform.parent = gameObject.transform;
            taskFlag.renderer.material = (Material)Resources.Load("Materials/mission_flag", typeof(Material));
            taskFlag.renderer.material.mainTexture = Resource.taskFlagTexture[0];
            taskFlag.SetActive(false);
            // The flag sits 1.2 units above the top of the character controller.
            taskFlag.transform.localPosition = new Vector3(0.0f, character.height + 1.2f, 0.0f);

            float scale = 2f;
            // Cancels out a parent scale above 1. For example, a parent scale of 4 gives a local
            // scale of 0.5, so the flag keeps a world size of 2.
            if (gameObject.transform.localScale.x > 1) { scale = 2f / gameObject.transform.localScale.x; }
            taskFlag.transform.localScale = new Vector3(scale, scale, scale);
        }

        headCube = new GameObject("HeadCube");
        headCube.transform.parent = gameObject.transform;
        // An empty anchor at head height. OnGUI projects it to place the labels.
        headCube.transform.localPosition = new Vector3(0.0f, character.height, 0.0f);

        shadow = (GameObject)GameObject.Instantiate(Resource.GetPrefab("BlobShadow"));
        if (shadow != null)
        {
            shadow.transform.parent = gameObject.transform;
            shadow.transform.localPosition = new Vector3(0, 0.1f, 0);
            shadow.transform.localScale *= 1.5f;
        }

        selectHalo = (GameObject)GameObject.Instantiate(Resource.GetPrefab("SelectHalo"));
        if (selectHalo != null)
        {
            selectHalo.transform.parent = gameObject.transform;
            selectHalo.transform.localPosition = new Vector3(0, 0.2f, 0);
            selectHalo.transform.localScale *= 2.5f;
            selectHalo.SetActive(false);
        }

        if (Control.sceneManager.mainCamera != null)
        {
            cameraTF = Control.sceneManager.mainCamera.transform;
        }
    }

    void InitAnimation()
    {
        animation.wrapMode = WrapMode.Loop;
        //取得起始播放时间
        animationTime = Time.realtimeSinceStartup;

        int len = 0;
        bool isHasAnimation = false;
        animationName = new string[2];
        foreach (AnimationState a in animation)
        {
            //ET_xinshoucun_NPC   daiji1 daiji2(待机动画名)
            if (a.name.Contains("daiji1") || a.name.Contains("daiji2"))
            {
                // Stops after two matches. Which clips are taken depends on the order the
                // Animation component lists them.
                animationName[len++] = a.name;
                isHasAnimation = true;
                if (len >= 2) { break; }
            }
        }

        currentAnimation = 0;
        if (isHasAnimation)
        {
            // Only the first clip starts here. Update switches between the two later.
            animation.CrossFade(animationName[0]);
        }
    }

    void OnGUI()
    {
        GUI.depth = 2;
        GUI.matrix = GUIManager.gui_matrix;

        //角色UI信息显示
        if (Control.sceneManager.mainCamera != null)
        {
            //Show npc talk
            if (npc.isShowBoardcastTalk)
            {
                // The bubble expires 10 s after showStartTime. This check runs before the range
                // test, so it expires even when the NPC is out of range.
                if (Time.realtimeSinceStartup - npc.showStartTime > 10f)
                {
                    npc.isShowBoardcastTalk = false;
                }
            }

            if (npc.sqr_dist > NPCManager.interactRange)
            {
                return;
            }

            // A negative z means the anchor is behind the camera.
            Vector3 screenPos = Control.sceneManager.mainCamera.WorldToScreenPoint(headCube.transform.position);

            //背后，隐藏
            if (screenPos.z < 0)
            {
                return;
            }

            //计算显示
            screenPos.x = screenPos.x / GUIManager.gui_scale.x;
            screenPos.y = (Screen.height - screenPos.y - size) / GUIManager.gui_scale.y;

            if (!Config.isDisableShowName)
            {
                // The first label is offset by one pixel in another style, and the second is drawn
                // on top of it to give the text an outline or shadow.
                GUI.Label(new Rect(screenPos.x - len / 2 + 1, screenPos.y + 1, len, size), name, CommonText.str22middleStyles[8]);
                GUI.Label(new Rect(screenPos.x - len / 2, screenPos.y, len, size), name, CommonText.str22middleStyles[17]);
            }

            if (npc.isShowBoardcastTalk && !Config.isDisableShowName)
            {
                // The task flag is hidden while the bubble shows. The bubble is drawn above the
                // name by moving y up by its measured height.
                taskFlag.SetActive(false);

                float talkHeight = talkBg.CalcHeight(new GUIContent(npc.boardcastTak), talkBg.fixedWidth);
                screenPos.y = screenPos.y - talkHeight;

                GUI.Label(new Rect(screenPos.x - talkBg.fixedWidth / 2, screenPos.y, talkBg.fixedWidth, talkHeight), "<color=#ffffbe>" + npc.boardcastTak + "</color>", talkBg);
            }
            else
            {
                if (isShowTaskFlag)
                {
                    if (!taskFlag.activeSelf) { taskFlag.SetActive(true); }
                }
                else
                {
                    // The portrait shows only when no task flag applies and no GUI window is open.
                    if (headTexture != null && !Control.guiManager.IsHaveOpenGUI())
                    {
                        //显示头像
                        GUI.DrawTexture(new Rect(screenPos.x - headTextureX, screenPos.y - headTextureY,
                            headTextureWidth, headTextureHeight), headTexture);
                    }
                }
            }
        }
    }

    public void ClickNpc()
    {
        SceneManager.isTouchGUIButton = true;

        // Tracking that came from a task is reset only when switching to a different NPC or when
        // none was targeted.
        if (Control.npcManager.targetNPC == null || Control.npcManager.targetNPC.id != npc.id)
        {
            Control.npcManager.ResetTrackNPCFromTask();
        }

        Control.npcManager.TrackNPC((int)npc.id, true);
    }

    void Update()
    {
        if (npc == null) { return; }

        if (PlayerManager.playerPos != null)
        {
            frameCount += 1;
            // The distance is updated only on every tenth frame. The counter goes back to 0 on the
            // first such frame past 10000, which is frame 10010.
            if ((frameCount % 10 == 0) && localPlayer != null)
            {
                npc.sqr_dist = (localPlayer.transform.position - tf.position).sqrMagnitude;

                if (frameCount > 10000)
                {
                    frameCount = 0;
                }
            }
        }

        // Refresh runs every frame, whatever the distance.
        npc.Refresh();

        if (npc.sqr_dist < NPCManager.npcShowRange)
        {
            Show(true);

            if (Time.realtimeSinceStartup - animationTime > 10)
            {
                animationTime = Time.realtimeSinceStartup;
                // Switches index between 0 and 1 every 10 s. When the second name is null the
                // switch is skipped, and the looping first clip keeps playing.
                currentAnimation = (currentAnimation == 1) ? 0 : 1;

                if (animationName[currentAnimation] != null)
                {
                    animation.CrossFade(animationName[currentAnimation]);
                }
            }

            if (taskFlag != null)
            {
                taskFlag.renderer.enabled = true;

                if (cameraTF != null)
                {
                    // Keeps the flag turned toward the camera while the NPC is in range.
                    taskFlag.transform.LookAt(cameraTF.position);
                }
            }
        }
        else
        {
            Show(false);

            if (taskFlag != null)
            {
                taskFlag.renderer.enabled = false;
            }
        }

        if (isFaceToPlayer)
        {
            if (npc.sqr_dist > 9)
            {
                isFaceToPlayer = false;
                tf.forward = oldDir;
            }
        }
    }

    void Show(bool ok)
    {
        if (ok)
        {
            // Snaps the NPC to the terrain height on every visible frame.
            Vector3 npcPos = transform.position;
            Utils.GetTerrainPos(ref npcPos);
            transform.position = npcPos;
        }

        for (int i = 0; i < skinRenderer.Length; i++)
        {
            if (skinRenderer[i] != null)
            {
                skinRenderer[i].enabled = ok;
                skinRenderer[i].receiveShadows = false;
            }
        }

        shadow.SetActive(ok);
    }

    public void FaceToPlayer()
    {
        isFaceToPlayer = true;
        oldDir = tf.forward;

        // Zeroing x and z keeps only the height difference, so the target is the player's x and z
        // at the NPC's own height. For example, an NPC at (0,0,0) and a player at (3,2,4) give a
        // target of (3,0,4), so the NPC turns only around the vertical axis.
        Vector3 dis = PlayerManager.playerPos.CurrPosition - tf.position;
        dis.x = dis.z = 0;
        tf.LookAt(PlayerManager.playerPos.CurrPosition - dis);
    }

    public void SetLocalPlayer(GameObject gb)
    {
        localPlayer = gb;
    }

    void OnDestroy()
    {
        talkBg = null;
        // Frees the icon keyed by the NPC id, and the portrait too if one was loaded.
        Resource.FreeIcon(npc.id.ToString());
        if (headTexture != null)
        {
            Resource.FreeIcon(npc.strPhoto);
        }
    }

    public void SetSelected(bool select)
    {
        if (selectHalo != null)
        {
            selectHalo.SetActive(select);
        }
    }

    #region Implementing IMonoBehaviour

    public BaseObject GetData()
    {
        return npc;
    }

    public void HandlerEvent(int event_type, IMonoBehaviour sender)
    {
    }

    public void MessageControl(SyncState syncState)
    {
        if (syncState == null)
        {
            return;
        }
    }

    #endregion

    /// <summary>
    /// Type 0 hides the flag. Type n shows texture n-1; for example, type 2 uses
    /// taskFlagTexture[1]. Setting isShowTaskFlag also stops OnGUI from drawing the portrait.
    /// </summary>
    public void SetHeadStatus(int type)
    {
        if (taskFlag == null)
        {
            return;
        }
        if (type == 0)
        {
            taskFlag.SetActive(false);
            isShowTaskFlag = false;
        }
        else
        {
            taskFlag.SetActive(true);
            taskFlag.renderer.material.mainTexture = Resource.taskFlagTexture[type - 1];
            isShowTaskFlag = true;
        }
    }
}
