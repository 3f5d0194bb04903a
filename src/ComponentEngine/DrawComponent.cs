/*
 * Draws the overhead display of one scene unit: its name, VIP and camp icons, camp duty, guild
 * flag and name, titles, pet owner line, freshman badge, HP bar, floating prompt messages and a
 * chat bubble. Init must run first: it creates the head anchor object, the prompt slots and the
 * element list, and caches the unit's colours and flags, while the Modify methods later replace
 * cached strings and textures. Each scene update, Updated checks visibility, lays out every screen
 * rectangle by stacking lines upward from the name, advances the prompts and refreshes the HP
 * fraction. OnGUI then calls Draw, which paints from those rectangles. Icons loaded through
 * Resource are released with FreeIcon when replaced and in Deactivated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

namespace ComponentEngine
{
    public sealed class DrawComponent : DomeComponent, DomeInterface, DomeSceneUpdateEvent, DomeSceneRenderUIEvent
    {
        /// <summary>
        /// Every label shares this style; the code shrinks its font size for some lines and sets it
        /// back to Size20 right after, and also measures text with it.
        /// </summary>
        GUIStyle myNameStyle; //名称特效

        /// <summary>
        /// Empty child object of the unit, placed above the head; its world position is projected
        /// to place the name and to test visibility.
        /// </summary>
        GameObject headCube;

        Color myNameColor = Color.cyan;
        Color guildNameColor = Color.cyan;
        Color titleNameColor = Color.cyan;
        Color campNameColor = Color.cyan;
        Color petTitleColor = Color.cyan;

        /// <summary>
        /// Recomputed each update by IsHeadVisibleToCamera; Draw paints nothing while it is false.
        /// </summary>
        bool isHeadVisibleToCamera;
        string strCampDuty;
        /// <summary>
        /// Nonzero means a camp icon is drawn, taken from CommonTexture2.CampIcon at this index.
        /// </summary>
        byte bProfessorCamp;
        Rect myNameRect;
        Rect myCampDutyRect;

        /// <summary>
        /// Both sides are scaled by imageScaleX.
        /// </summary>
        Rect rectCampIcon = new Rect(0, 0, 27 * Utils.imageScaleX, 31 * Utils.imageScaleX);

        /// <summary>
        /// Picks the HP fill texture: index 2 for a unit in the local player's camp, index 1
        /// otherwise.
        /// </summary>
        bool isFriendToLocalPlayer = false;
        bool isNeedDrawFreshman = false;
        /// <summary>
        /// Horizontal centre in GUI coordinates; each stacked line is centred on it.
        /// </summary>
        float fCenterX;


        /// <summary>
        /// Top edge of the highest line stacked so far; each new line is set just above it and then
        /// becomes the new top.
        /// </summary>
        float fMaxHeight;

        string strName;

        Rect myHpRectBg;
        Rect myHpRect;

        /// <summary>
        /// Squared distance, so the limit of 225 in IsHeadVisibleToCamera means 15 world units.
        /// </summary>
        float fDistWithLocalPlayer;



        /// <summary>
        /// Fraction of HP from 0 to 1 that sets how much of the fill texture shows.
        /// </summary>
        float fHp;

        bool isOnlyShowName = false;

        bool isShowName = true;
        bool isShowHp = true;

        /// <summary>
        /// Fixed number of prompt slots; a message that arrives while all are taken is dropped.
        /// </summary>
        static int MAX_PROMPT = 5;
        PromptMsg[] promptToShow;

        /// <summary>
        /// Slot of the last positioned non-combat prompt, or -1 when there is none; new prompts are
        /// spaced against it.
        /// </summary>
        int iLastPromptIndex = -1;

        MsgBubble msgBubble;

        EUnitType unitType;
        Texture2D vipTex;

        /// <summary>
        /// Shared by all instances and read once when the type is first used.
        /// </summary>
        static Texture2D freshmanTex = CommonTexture2.militaryHpTexture[3];//新兵头顶effect
        
        /// <summary>
        /// Loaded with Resource.GetIcon and released by the path in strGuildTex.
        /// </summary>
        Texture2D guildTex = null;  //帮会旗帜

        string strGuildTex;     //帮旗名称
        string strGuildName;

        Rect myGuildTexRect;
        Rect myGuildNameRect;

        Rect vipRect;

        string strMyMaster;
        Rect myMasterNameRect;  //宠物主人名称位置
        Rect freshmanRect;      //新兵徽章显示位置

        /// <summary>
        /// Title lines stacked above the guild line, held in reverse of the order given to
        /// ModifyTitleInfo.
        /// </summary>
        Title[] titles;

        bool isDeath;
        float fControllerHeight;

        /// <summary>
        /// Element icons added and removed by ElemModify, ticked in Updated and painted by
        /// DrawElem.
        /// </summary>
        List<ElemDrawer> elemDrawers;

        /// <summary>
        /// One title line, shown as a row of icon textures or, with none loaded, as an outlined
        /// text label.
        /// </summary>
        public class Title
        {
            public Rect rect;           //名称位置
            public string strName;      //名称
            public Texture2D[] tex;     //名称纹理
            public string[] strIcon;    //图片地址

            public Title()
            { }

            /// <summary>
            /// Clears each loaded texture and frees its icon by the matching path, which relies on
            /// tex and strIcon having the same length as ModifyTitleInfo builds them.
            /// </summary>
            public void Free()
            {
                if (tex != null)
                {
                    for (int i = 0; i < tex.Length; i++)
                    {
                        if (tex[i] != null)
                        {
                            tex[i] = null;
                            Resource.FreeIcon(strIcon[i]);
                        }
                    }
                }
            }

            /// <summary>
            /// Icons are painted left to right inside a GUI group that clips them to rect and makes
            /// their coordinates relative to it; null entries are skipped.
            /// </summary>
            public void Draw(Color color, GUIStyle style)
            {
                if (tex != null && tex.Length > 0)
                {
                    GUI.BeginGroup(rect);
                    Rect rectTmp = new Rect(0, 0, 0, rect.height);

                    for (int i = 0; i < tex.Length; i++)
                    {
                        if (tex[i] == null)
                            continue;

                        rectTmp.width = tex[i].width * Utils.imageScaleX;
                        GUI.DrawTexture(rectTmp, tex[i]);
                        rectTmp.x += tex[i].width;
                    }

                    GUI.EndGroup();
                }
                else
                {
                    DrawComponent.DrawLabel(strName, rect, color, style);
                }
            }
        }

        /// <summary>
        /// Sets up black default text and registers with DomeComponentMeta; Deactivated does the
        /// matching unregister.
        /// </summary>
        public DrawComponent() : base()
        {
            myNameStyle = new GUIStyle();
            myNameStyle.font = CommonFont.commonFont;
            myNameStyle.fontSize = CommonFont.Size20;
            myNameStyle.normal.textColor = Color.black;
            DomeComponentMeta.RegistryObject(this);
        }
        /// <summary>
        /// Frees the guild flag and all title icons before unregistering.
        /// </summary>
        public override void Deactivated()
        {
            base.Deactivated();
            if (guildTex != null)
            {
                Resource.FreeIcon(strGuildTex);
            }
            if (titles != null)
            {
                foreach (Title title in titles)
                {
                    title.Free();
                }
            }

            DomeComponentMeta.UnRegistryObject(this);
        }

        /// <summary>
        /// Copies display settings from the unit and builds the per-unit state that the update and
        /// draw paths use.
        /// </summary>
        public void Init(DomeUnitCore unit)
        {
            // With no unit or transform the component stays hidden and the rest of its state is
            // never created.
            if (unit == null || unit.Transform == null)
            {
                isHeadVisibleToCamera = false;
                return;
            }
            // Falls back to a height of 2 when the unit has no controller.
            fControllerHeight = unit.Controller != null ? unit.Controller.height : 2.0f;
            strName = unit.strName;
            headCube = new GameObject();
            headCube.name = "HeadCube";

            // Parenting makes the anchor follow the unit without per-frame updates.
            headCube.transform.parent = unit.Transform;
            headCube.transform.localPosition = new Vector3(0, fControllerHeight, 0);

            isOnlyShowName = unit.isOnlyShowName;

            petTitleColor = unit.petTitleColor;
            myNameColor = unit.myNameColor;
            guildNameColor = unit.guildNameColor;
            titleNameColor = unit.titleNameColor;
            campNameColor = unit.campNameColor;
            bProfessorCamp = unit.bProfessionCamp;
            strCampDuty = unit.strCampDuty;
            isShowName = unit.isShowName;
            isShowHp = unit.isShowHp;

            // Treated as friendly when there is no local player to compare camps with.
            isFriendToLocalPlayer = true;
            // The freshman badge is shown only in wild scenes; ModifyFreshman applies the same
            // rule.
            isNeedDrawFreshman = unit.isFreshman && DomeSceneCore.Instance.eSceneType == ESceneType.EWild;
            elemDrawers = new List<ElemDrawer>();
            if (DomeSceneCore.Instance.LocalPlayerUnit != null)
            {
                isFriendToLocalPlayer = unit.bCamp == DomeSceneCore.Instance.LocalPlayerUnit.bCamp;
            }
            // Anchor offsets match SetMount and SetWing: with controller height 2 it sits at 1.2
            // when mounted, 2.8 with wings, 2.2 otherwise.
            if (unit.HasMount)
            {
                headCube.transform.localPosition = new Vector3(0, fControllerHeight - 0.8f, 0);
            }
            else if (unit.HasWing)
            {
                headCube.transform.localPosition = new Vector3(0, fControllerHeight + 0.8f, 0);
            }
            else
            {
                headCube.transform.localPosition = new Vector3(0, fControllerHeight + 0.2f, 0);
            }

            unitType = unit.uType;
            // Monsters with iSmallType of 3 or more never show HP, whatever the unit's own
            // setting.
            if (unitType == EUnitType.EMonster && unit.iSmallType >= 3)
            {
                isShowHp = false;
            }

            if (freshmanTex != null)
            {
                freshmanRect.width = freshmanTex.width * Utils.imageScaleX;
                freshmanRect.height = freshmanTex.height * Utils.imageScaleY;
            }
            

            promptToShow = new PromptMsg[MAX_PROMPT];

            // Initial VIP, guild and title state goes through the same methods that later changes
            // use.
            ModifyVipLevel(unit.bVipLevel);
            ModifyGuildInfo(unit.strGuildName, unit.strGuildDuty, unit.strGuildFlagIcon);
            ModifyTitleInfo(unit.strTitleName, unit.strTitleIcon);

            myHpRectBg = new Rect();
            myHpRect = new Rect();
            // Bar sizes come from texture 0 (background) and 1 (fill); they stay zero when the
            // background texture is missing.
            if (CommonTexture2.militaryHpTexture[0] != null)
            {
                myHpRectBg.width = CommonTexture2.militaryHpTexture[0].width * Utils.imageScaleX;
                myHpRectBg.height = CommonTexture2.militaryHpTexture[0].height * Utils.imageScaleY;
                myHpRect.width = CommonTexture2.militaryHpTexture[1].width * Utils.imageScaleX;
                myHpRect.height = CommonTexture2.militaryHpTexture[1].height * Utils.imageScaleY;
            }
        }

        /// <summary>
        /// On dismount a unit with wings goes to the wing height instead of the plain one.
        /// </summary>
        public void SetMount(bool up)
        {
            if (up == false)
            {
                if (Entity.Wing != null)
                {
                    SetWing(true);
                    return;
                }
                headCube.transform.localPosition = new Vector3(0, fControllerHeight + 0.2f, 0);
            }
            else
            {
                headCube.transform.localPosition = new Vector3(0, fControllerHeight - 0.8f, 0);
            }
        }

        public void SetWing(bool up)
        {
            if (up == false)
            {
                headCube.transform.localPosition = new Vector3(0, fControllerHeight + 0.2f, 0);
            }
            else
            {
                headCube.transform.localPosition = new Vector3(0, fControllerHeight + 0.8f, 0);
            }
        }

        //增加/删除元素
        public void ElemModify(ElemImplement elem, bool add)
        {
            // Adding ignores elements with no texture id or no duration; removing matches by
            // reference, frees the icon and removes only the first match.
            if (add)
            {
                if (elem.TexId <= 0 || elem.Duration <= 0) return;
                elemDrawers.Add(new ElemDrawer(elem, elem.Duration, elem.TexId));
            }
            else
            {
                for (int i = 0; i < elemDrawers.Count; i++)
                {
                    if (elemDrawers[i].elem_data == elem)
                    {
                        elemDrawers[i].FreeIcon();
                        elemDrawers.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        public void ModifyName(string name)
        {
            strName = name;
        }

        /// <summary>
        /// Only pets get an owner line; an empty name leaves any earlier line unchanged.
        /// </summary>
        public void ModifyMasterName(string name)
        {
            if (name == null || name == string.Empty) return;
            if (unitType == EUnitType.EPet)
            {
                strMyMaster = string.Format(S._("{0}的宠物"), name);
                // Pets that are not normal get the mutated-pet wording instead.
                if (!Entity.isNormalPet)
                {
                    strMyMaster = string.Format(S._("{0}的变异宠物"), name);
                }
            }
        }

        /// <summary>
        /// The old flag is freed only when the icon path actually changes, so the same path keeps
        /// its loaded texture.
        /// </summary>
        public void ModifyGuildInfo(string name, string duty, string icon)
        {
            if (strGuildTex != null && strGuildTex != icon && guildTex != null)
            {
                Resource.FreeIcon(strGuildTex);
                guildTex = null;
            }

            // With an empty name the guild line is cleared; a flag released above is no longer
            // kept.
            if (name == null || name == string.Empty)
            {
                strGuildName = string.Empty;
                return;
            }
            // Name and duty are joined with one space, e.g. "Guild" and "Elder" give "Guild
            // Elder".
            strGuildName = string.Format("{0} {1}", name, duty);
            strGuildTex = icon;
            if (icon != null && icon != string.Empty)
            {
                guildTex = Resource.GetIcon(icon, 60, 60, false, false);

                if (guildTex != null)
                {
                    // Fixed 57-unit flag size, scaled and truncated to whole pixels.
                    myGuildTexRect.width = (int)(57 * Utils.imageScaleX);
                    myGuildTexRect.height = (int)(57 * Utils.imageScaleY);
                }
            }
            // Measured at the origin only to get its size; ModifyNameRect sets its position each
            // update.
            myGuildNameRect = GetStringRect(strGuildName, Camera.main, Vector3.zero, myNameStyle);
        }

        public void ModifyProfessionCamp(byte camp, string duty)
        {
            bProfessorCamp = camp;
            strCampDuty = duty;
        }
        public void ModifyFreshman(bool freshman)
        {
            isNeedDrawFreshman = freshman && DomeSceneCore.Instance.eSceneType == ESceneType.EWild;
        }

        /// <summary>
        /// Levels of zero or below are ignored and keep any earlier icon.
        /// </summary>
        public void ModifyVipLevel(int level)
        {
            if (level <= 0) return;
            // Levels past the table use the last icon, e.g. 4 icons and level 9 give index 3.
            level = Mathf.Clamp(level, 0, CommonTexture2.VipIcon.Length - 1);

            vipTex = CommonTexture2.VipIcon[level];

            if (vipTex != null)
            {
                vipRect.width = vipTex.width * Utils.imageScaleX;
                vipRect.height = vipTex.height * Utils.imageScaleY;
            }
        }

        /// <summary>
        /// Frees and drops the current titles first, so an empty list removes every title.
        /// </summary>
        public void ModifyTitleInfo(string[] names, string[] icons)
        {
            if (titles != null && titles.Length > 0)
            {
                foreach (Title title in titles)
                {
                    title.Free();
                }
                titles = null;
            }

            if (names == null || names.Length < 1) return;

            // Reverses the caller's arrays in place; icons must not be null here.
            Array.Reverse(names);
            Array.Reverse(icons);

            titles = new Title[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                titles[i] = new Title();
                // Strips the line-break markers so the text is measured and drawn as a single
                // line.
                titles[i].strName = names[i].Replace("|", string.Empty); //去掉换行控制
                titles[i].rect = GetStringRect(titles[i].strName, Camera.main, Vector3.zero, myNameStyle);

                // Titles with no matching icon entry stay text-only.
                if (icons.Length > i)
                {
                    // One entry may hold several icon paths separated by '|', shown side by side;
                    // Split always returns at least one element.
                    string[] strIcons = icons[i].Split('|');

                    if (strIcons == null || strIcons.Length < 1)
                        continue;

                    titles[i].strIcon = new string[strIcons.Length];
                    titles[i].tex = new Texture2D[strIcons.Length];

                    float pic_width = 0;
                    float pic_height = 0;
                    for (int l = 0; l < strIcons.Length; l++)
                    {
                        titles[i].strIcon[l] = strIcons[l];
                        if (titles[i].strIcon[l] != null && titles[i].strIcon[l] != string.Empty)
                        {
                            titles[i].tex[l] = Resource.GetIcon(titles[i].strIcon[l], 60, 60, false, false);
                            if (titles[i].tex[l] != null)
                            {
                                // Row width is the sum of the loaded icon widths; its height is
                                // taken from the last icon that loaded.
                                pic_width += titles[i].tex[l].width * Utils.imageScaleX;
                                pic_height = titles[i].tex[l].height * Utils.imageScaleY;
                            }
                        }
                    }

                    // If no icon loaded, the texture array is dropped so Draw falls back to text
                    // with the measured text size.
                    if (pic_width > 0)
                    {
                        titles[i].rect.width = pic_width;
                        titles[i].rect.height = pic_height;
                    }
                    else
                    {
                        titles[i].tex = null;
                    }
                }

            }
        }

        /// <summary>
        /// Paints with the rectangles from the last Updated; a dead unit still shows prompts and
        /// the bubble but not its name, badge or HP.
        /// </summary>
        public void Draw()
        {
            if (!isHeadVisibleToCamera)
                return;
            if (!isDeath)
            {
                if (isShowName)
                {
                    DrawName();
                }
                if (isNeedDrawFreshman)
                {
                    GUI.DrawTexture(freshmanRect, freshmanTex);
                }
                if (isShowHp)
                {
                    DrawHpRect();
                }
            }

            DrawPromptMsg();

            if (msgBubble != null)
            {
                msgBubble.Draw(myNameRect);
            }
        }

        public bool IsDeath
        {
            set
            {
                isDeath = value;
            }
        }

        public bool IsShowName
        {
            get
            {
                return isShowName;
            }
            set
            {
                isShowName = value;
            }
        }

        /// <summary>
        /// Element drawers tick even when the head is hidden; layout, bubble, prompts and HP are
        /// updated only while it is visible.
        /// </summary>
        public void Updated(DomeSceneCore scene)
        {
            for (int i = 0; i < elemDrawers.Count; i++)
            {
                elemDrawers[i].Update();
            }

            if (headCube == null)
            {
                return;
            }
            fDistWithLocalPlayer = Entity.SqrDisWithLocalPlayer;

            //计算能否相机显示到角色名称
            IsHeadVisibleToCamera();

            if (!isHeadVisibleToCamera)
            {
                return;
            }

            ModifyNameRect();

            if (msgBubble != null)
            {
                msgBubble.Action();
            }

            for (int i = 0; i < MAX_PROMPT; i++)
            {
                if (promptToShow[i] == null) continue;
                int state = promptToShow[i].Action();
                // State 2 means the prompt is finished and its slot is freed; state 3 asks for a
                // new position.
                if (state == 2)
                {
                    promptToShow[i] = null;
                    // Resetting the last index stops the next prompt from spacing itself against a
                    // freed slot.
                    if (iLastPromptIndex == i)
                    {
                        iLastPromptIndex = -1;
                    }
                }
                else if (state == 3)
                {
                    CalculateMsgInitPos(promptToShow[i], i);
                }
            }
            if (isShowHp)
            {
                ModifyHpRect();
            }

        }
        public void OnGUI(DomeSceneCore scene)
        {
            Draw();
        }

        //增加飘动的游戏信息
        public void AddPromptMsg(PromptMsg msg)
        {
            for (int i = 0; i < MAX_PROMPT; i++)
            {
                if (promptToShow[i] == null)
                {
                    promptToShow[i] = msg;
                    if (promptToShow[i].state != 0)
                    {
                        CalculateMsgInitPos(promptToShow[i], i);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// True only when the point is in front of the camera and strictly inside the viewport; a
        /// missing camera counts as not visible.
        /// </summary>
        bool IsVisibleFromCamera(Vector3 position, Camera camera)
        {
            if (camera == null)
                return false;
            Vector3 viewport_point = camera.WorldToViewportPoint(position);
            if (viewport_point.z > 0 && viewport_point.x > 0 && viewport_point.x < 1
                && viewport_point.y > 0 && viewport_point.y < 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Projects a world point to GUI coordinates, flipping y from Unity's bottom-left screen
        /// origin and lifting the rect by the text height so its bottom sits on the point. E.g.
        /// screen height 720, point y 500, text height 20 and scale 1 give y = 200; x is centred on
        /// the point.
        /// </summary>
        Rect GetStringRect(string name, Camera cam, Vector3 position, GUIStyle style)
        {
            if (cam == null || name == null) return new Rect(0, 0, 0, 0);
            Vector2 textsize = style.CalcSize(new GUIContent(name));
            Vector3 namepos = cam.WorldToScreenPoint(position);
            namepos.x = namepos.x / GUIManager.gui_scale.x;
            namepos.y = (Screen.height - namepos.y - textsize.y) / GUIManager.gui_scale.y;
            return new Rect(namepos.x - textsize.x / 2, namepos.y, textsize.x, textsize.y);
        }

        /// <summary>
        /// The local player is always visible; others must be on screen and within 15 units.
        /// </summary>
        void IsHeadVisibleToCamera()
        {
            if (Entity.iRealId == DomeSceneCore.Instance.LocalPlayerId)
            {
                isHeadVisibleToCamera = true;
                return;
            }
            isHeadVisibleToCamera = headCube != null && IsVisibleFromCamera(headCube.transform.position, Camera.main);

            if (isHeadVisibleToCamera)
            {
                isHeadVisibleToCamera = fDistWithLocalPlayer <= 225;
            }
        }

        /// <summary>
        /// Reuses one bubble per unit and shows the text in red, by default for 3 seconds.
        /// </summary>
        public void UpdateMonsterChat(string content, float remain_time = 3.0f)
        {
            if (msgBubble == null)
            {
                msgBubble = new MsgBubble();
            }
            msgBubble.InitAttr(content, Color.red, remain_time);
        }

        /// <summary>
        /// Stacks lines upward from the name: camp duty, guild line, then titles, with the freshman
        /// badge on top. E.g. name y 200 and a duty line of height 20 put the duty at 180, and the
        /// next line stacks above 180.
        /// </summary>
        void ModifyNameRect()
        {
            myNameRect = GetStringRect(strName, Camera.main, headCube.transform.position, myNameStyle);
            fCenterX = myNameRect.x + myNameRect.width * 0.5f;
            fMaxHeight = myNameRect.y;

            if (isShowName)
            {
                if (unitType == EUnitType.EPlayer || unitType == EUnitType.EPet)
                {
                    // Shifts the name right by half the icon width and puts the icon to its left,
                    // so both stay centred together. E.g. name x 100, width 80, icon width 20 give
                    // name x 110, icon x 90 and centre 140 as before.
                    if (vipTex)
                    {
                        myNameRect.x += vipRect.width * 0.5f;
                        vipRect.y = myNameRect.y + (myNameRect.height - vipRect.height) * 0.5f;
                        vipRect.x = myNameRect.x - vipRect.width;
                        fCenterX = vipRect.x + (vipRect.width + myNameRect.width) * 0.5f;
                    }
                    // Camp icon sits right after the name.
                    if (bProfessorCamp != 0)
                    {
                        rectCampIcon.y = myNameRect.y + (myNameRect.height - rectCampIcon.height) * 0.5f;
                        rectCampIcon.x = myNameRect.x + myNameRect.width;
                    }
                    if (strCampDuty != null && strCampDuty != string.Empty)
                    {
                        myCampDutyRect = GetStringRect(strCampDuty, Camera.main, Vector3.zero, myNameStyle);
                        myCampDutyRect.x = fCenterX - myCampDutyRect.width * 0.5f;
                        myCampDutyRect.y = fMaxHeight - myCampDutyRect.height;
                        fMaxHeight = myCampDutyRect.y;
                    }
                    else
                    {
                        myCampDutyRect = new Rect(0, 0, 0, 0);
                    }

                    // Uses the size measured in ModifyGuildInfo; the flag, when loaded, goes to
                    // the left with the same half-width shift as the VIP icon.
                    if (strGuildName != string.Empty)
                    {
                        myGuildNameRect.x = fCenterX - myGuildNameRect.width * 0.5f;
                        myGuildNameRect.y = fMaxHeight - myGuildNameRect.height;

                        if (guildTex)
                        {
                            myGuildNameRect.x += myGuildTexRect.width * 0.5f;

                            myGuildTexRect.y = myGuildNameRect.y + (myGuildNameRect.height - myGuildTexRect.height) * 0.5f;
                            myGuildTexRect.x = myGuildNameRect.x - myGuildTexRect.width;
                        }
                        fMaxHeight = myGuildNameRect.y;
                    }
                    if (!isOnlyShowName && titles != null)
                    {
                        for (int i = 0; i < titles.Length; i++)
                        {
                            titles[i].rect.x = fCenterX - titles[i].rect.width * 0.5f;
                            titles[i].rect.y = fMaxHeight - titles[i].rect.height;
                            fMaxHeight = titles[i].rect.y;
                        }
                    }
                }

                // The owner line sits above the name, raised further by the guild rect's height.
                if (strMyMaster != null && strMyMaster != string.Empty)
                {
                    myNameStyle.fontSize = CommonFont.Size18;
                    myMasterNameRect = GetStringRect(strMyMaster, Camera.main, headCube.transform.position, myNameStyle);
                    myMasterNameRect.x = fCenterX - myMasterNameRect.width * 0.5f;
                    myMasterNameRect.y = myNameRect.y - myGuildNameRect.height - myMasterNameRect.height;

                    myNameStyle.fontSize = CommonFont.Size20;
                }
            }


            // Badge position relies on fCenterX and fMaxHeight, which are set even when the name
            // is hidden.
            if (isNeedDrawFreshman)
            {
                freshmanRect.x = fCenterX - freshmanRect.width * 0.5f;
                freshmanRect.y = fMaxHeight - freshmanRect.height;
            }
        }

        /// <summary>
        /// Bar goes right under the name with the fill centred in the background; HP keeps its old
        /// value when the unit has no combat part.
        /// </summary>
        void ModifyHpRect()
        {
            myHpRectBg.y = myNameRect.y + myNameRect.height;
            myHpRectBg.x = fCenterX - myHpRectBg.width * 0.5f;
            myHpRect.x = myHpRectBg.x + (myHpRectBg.width - myHpRect.width) * 0.5f;
            myHpRect.y = myHpRectBg.y + (myHpRectBg.height - myHpRect.height) * 0.5f;
            if (Entity.CombatPart != null)
            {
                // E.g. 350 of 1000 HP gives 0.35, then clamped to the 0 to 1 range.
                fHp = (float)Entity.CombatPart.iCurrHp / Entity.CombatPart.iMaxHp;
                fHp = Mathf.Clamp(fHp, 0, 1);
            }
        }

        /// <summary>
        /// Caller gives the first icon rect and the step between icons.
        /// </summary>
        public void DrawElem(Rect startRect, float width)
        {
            for (int i = 0; i < elemDrawers.Count; i++)
            {
                elemDrawers[i].Draw(startRect);
                startRect.x += width;
            }
        }

        void DrawName()
        {
            // Non-player names use a smaller font, restored right after drawing.
            if (unitType != EUnitType.EPlayer)
            {
                myNameStyle.fontSize = CommonFont.Size18;
            }
            DrawLabel(strName, myNameRect, myNameColor, myNameStyle);
            myNameStyle.fontSize = CommonFont.Size20;

            if (strMyMaster != null && strMyMaster != string.Empty)
            {
                myNameStyle.fontSize = CommonFont.Size16;
                DrawLabel(strMyMaster, myMasterNameRect, petTitleColor, myNameStyle);
                myNameStyle.fontSize = CommonFont.Size20;
            }

            if (unitType == EUnitType.EPlayer || unitType == EUnitType.EPet)
            {
                if (vipTex)
                {
                    GUI.DrawTexture(vipRect, vipTex);
                }
                if (strCampDuty != null && strCampDuty != string.Empty)
                {
                    myNameStyle.fontSize = CommonFont.Size18;
                    DrawLabel(strCampDuty, myCampDutyRect, campNameColor, myNameStyle);
                    myNameStyle.fontSize = CommonFont.Size20;
                }
                if (strGuildName != null && strGuildName != string.Empty)
                {
                    if (guildTex)
                    {
                        GUI.DrawTexture(myGuildTexRect, guildTex);
                    }
                    DrawLabel(strGuildName, myGuildNameRect, guildNameColor, myNameStyle);
                }
                if (bProfessorCamp != 0) //阵营
                {
                    GUI.DrawTexture(rectCampIcon, CommonTexture2.CampIcon[bProfessorCamp]);
                }

                if (!isOnlyShowName && titles != null)
                {
                    for (int i = 0; i < titles.Length; i++)
                    {
                        titles[i].Draw(titleNameColor, myNameStyle);
                    }
                }
            }
        }

        /// <summary>
        /// The group is only fHp of the fill width wide, so the full-width fill texture is clipped;
        /// e.g. 0.35 of 100 pixels shows 35.
        /// </summary>
        void DrawHpRect()
        {
            GUI.DrawTexture(myHpRectBg, CommonTexture2.militaryHpTexture[0]);
            GUI.BeginGroup(new Rect(myHpRect.x, myHpRect.y, fHp * myHpRect.width, myHpRect.height), "");
            GUI.DrawTexture(new Rect(0, 0, myHpRect.width, myHpRect.height),
                isFriendToLocalPlayer ? CommonTexture2.militaryHpTexture[2] :
                CommonTexture2.militaryHpTexture[1]);
            GUI.EndGroup();
        }

        void DrawPromptMsg()
        {
            for (int i = 0; i < MAX_PROMPT; i++)
            {
                if (promptToShow[i] == null) continue;
                promptToShow[i].Draw();
            }
        }

        /// <summary>
        /// Places the prompt relative to the name rect and HP bar height. A prompt whose state
        /// becomes 2 loses its slot. Combat prompts skip spacing and never become the last index.
        /// Others closer than 3 pixels to the last prompt's bottom push the rest: top 100 and
        /// bottom 99 give difY 1 and a shift of 2.
        /// </summary>
        void CalculateMsgInitPos(PromptMsg msg, int i)
        {
            Rect temp = msg.CalculatePos(myNameRect, myHpRectBg.height);
            if (msg.state == 2)
            {
                promptToShow[i] = null;
                return;
            }
            if (msg.msgType == EMsgType.ECombat)
                return;
            if (iLastPromptIndex != -1 && promptToShow[iLastPromptIndex] != null)
            {
                float difY = temp.y - promptToShow[iLastPromptIndex].Bottom;
                if (difY < 3.0f)
                {
                    IncreasePromptMsg(3.0f - difY, i);
                }
            }
            iLastPromptIndex = i;
        }

        /// <summary>
        /// Gives the same shift value to PosY of every other occupied slot.
        /// </summary>
        void IncreasePromptMsg(float dif, int index)
        {
            for (int i = 0; i < MAX_PROMPT; i++)
            {
                if (i == index || promptToShow[i] == null) continue;
                promptToShow[i].PosY = dif;
            }
        }

        /// <summary>
        /// Shared style for the shadow copy of every label.
        /// </summary>
        static GUIStyle FrameStyle = new GUIStyle();
        static float fFramePix = 1;

        /// <summary>
        /// Draws a black shadow one pixel down and right, then the coloured text over it. The
        /// passed style's colour is changed and stays changed.
        /// </summary>
        public static void DrawLabel(string name, Rect rect, Color c, GUIStyle style)
        {
            if (name == null) return;
            style.normal.textColor = c;
            FrameStyle.font = style.font;
            FrameStyle.fontSize = style.fontSize;
            FrameStyle.alignment = style.alignment;
            FrameStyle.wordWrap = style.wordWrap;
            FrameStyle.normal.textColor = Color.black;
            // Removes angle-bracket tags such as "<color=red>Hi</color>", leaving "Hi", so
            // rich-text colour cannot tint the shadow.
            string v = System.Text.RegularExpressions.Regex.Replace(
                name,
                @"<[^>]+>",
                string.Empty);
            GUI.Label(new Rect(rect.x + fFramePix, rect.y + fFramePix, rect.width, rect.height), v, FrameStyle);
            GUI.Label(rect, name, style);
        }
    }
}
