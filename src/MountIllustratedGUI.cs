/*
 * Shows a mount catalogue panel: a scrollable strip of mount icons, the chosen mount's forms, its
 * skills, its two attribute lists, and a rendered 3D model. Mount, form, attribute and skill data
 * are parsed once from two binary tables into a static list that outlives each panel instance, and
 * icons and models are attached to those entries afterwards. Selecting a mount or form goes
 * through GUIEvent into SetCurrIll and SetIllVisual, which swap the skin texture and ask the asset
 * manager for extra visual pieces. Loaded models and pieces come back through SetModel and
 * SetExtraVisual, matched by the mount's iReadId.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

public class MountIllustratedGUI : IGUI
{
    /// <summary>
    /// One catalogue entry; it holds the parsed table row plus the textures, model and attached
    /// pieces loaded for it later.
    /// </summary>
    private class Illustrated
    {
        /// <summary>
        /// Key that links this entry to its rows in the form table, to its model request in
        /// LoadModels, and to the ids passed to SetModel and SetExtraVisual.
        /// </summary>
        public int iReadId;
        public String strName;

        public byte bQuality;

        public String strIcon;
        public String strModel;
        public String strSkinTex;

        public Texture2D tex;
        public Texture2D skinTex;

        public GameObject modelShow;

        /// <summary>
        /// Id handed to PropsDropInfoGUI when the get button is pressed.
        /// </summary>
        public int iGetId;

        /// <summary>
        /// Both maps go from a display label (attribute name plus colon) to the value as text,
        /// filled by InitAttr in table order.
        /// </summary>
        public Dictionary<String, String> limitAttr;
        public Dictionary<String, String> foreverAttr;

        /// <summary>
        /// Stays null when the table's skill string is null; otherwise an array, possibly empty, of
        /// the entries that parsed.
        /// </summary>
        public PetSkill[] skills;

        public int iCurrVisualizeLevel;
        public MountVisualize[] visualize;
        /// <summary>
        /// Bone name to the object attached on that bone; a null value means the bone was seen but
        /// nothing is attached yet.
        /// </summary>
        public Dictionary<String, GameObject> extraVisual = new Dictionary<String, GameObject> ();

        /// <summary>
        /// Parses "id,value|id,value" into attrs, so "3,12.5|-1,2" gives two rows: the name for
        /// attribute 3 with "12.5", and the enhance-level label with "2". An id of -1 uses that
        /// fixed localized label; any other id indexes EnumManager.strEnumAttrName.
        /// </summary>
        public void InitAttr (ref Dictionary<string, string> attrs, string str_attr)
        {
            if (str_attr == null) {
                return;
            }

            String[] single_attr_str = str_attr.Split ('|');
            if (single_attr_str == null || single_attr_str.Length < 1) {
                return;
            }

            // Each item needs at least two comma fields; a missing value, a non-numeric field, an
            // id outside the name table, or a label already in the map throws, and the catch below
            // drops just that item.
            foreach (var single_attr_str_item in single_attr_str) {
                String[] array_strs = single_attr_str_item.Split (',');
                if (array_strs == null || array_strs.Length < 1) {
                    continue;
                }

                try {
                    int nAttrId = int.Parse (array_strs[0]);
                    float fValue = float.Parse (array_strs[1]);

                    if (nAttrId == -1) {
                        attrs.Add (S._ ("强化等级:"),  fValue.ToString ());
                    } else {
                        attrs.Add (string.Format ("{0}:", EnumManager.strEnumAttrName[nAttrId]), fValue.ToString ());
                    }
                } catch (System.Exception) {

                }
            }
        }

        /// <summary>
        /// Parses "id,name,icon,description,quality|..." into PetSkill objects; each item needs all
        /// five fields in that order.
        /// </summary>
        public void InitSkillData (string str_skill)
        {
            if (str_skill == null) {
                return;
            }
            
            String[] single_skill_str = str_skill.Split ('|');
            if (single_skill_str == null || single_skill_str.Length < 1) {
                return;
            }

            List<PetSkill> tempSkills = new List<PetSkill> ();
            foreach (var single_skill_str_item in single_skill_str) {
                String[] array_strs = single_skill_str_item.Split (',');
                if (array_strs == null || array_strs.Length < 1) {
                    continue;
                }

                // An item with fewer than five fields or a bad number throws and is skipped, so
                // the rest of the skills still load.
                try {
                    PetSkill skilItem = new PetSkill ();
                    skilItem.iSkillId = int.Parse (array_strs[0]);
                    skilItem.strName = array_strs[1];
                    skilItem.strIcon = array_strs[2];
                    skilItem.strDes = array_strs[3];
                    skilItem.Quality = byte.Parse (array_strs[4]);

                    tempSkills.Add (skilItem);
                } catch (System.Exception) {

                }
            }

            // Replaces skills even when no item parsed, leaving an empty array rather than null.
            skills = tempSkills.ToArray ();
        }
    }

    //界面资源
    private GUIResource guiRes;

    //界面数据
    private GuiData guiData;
    /// <summary>
    /// Renders the selected mount's model into a texture that ShowWindow draws inside the panel.
    /// </summary>
    private ModelView modelView;

    /// <summary>
    /// Four parallel layout arrays indexed by form or skill slot; Init fills only entries 0 to 2
    /// from the layout, the rest keep the default Rect.
    /// </summary>
    private Rect[] visualRects;
    private Rect[] visualNameRects;
    private Rect[] skillNameRects;
    private Rect[] skillIconRects;

	/// <summary>
	/// Horizontal scroll for the mount icon strip; its CurrSlidePos offsets every icon in
	/// DrawAllMount.
	/// </summary>
	private Slide slide;
    private Slide limitAttrSlide;
    /// <summary>
    /// Set by SetCurrIll; the attribute slides are updated in Action only when their list has more
    /// than three rows.
    /// </summary>
    private bool canLimitAttrSlideUpdate;
    private bool canForeverAttrSlideUpdate;
    private Slide foreverAttrSlide;

    /// <summary>
    /// Click index versus current selection: a button stores the click, and GUIEvent changes the
    /// selection only if the two differ.
    /// </summary>
    private int iClickVisualize;
    private int iSelectVisualize;

    /// <summary>
    /// Same click/selection split for the mount strip; iSelectIll also marks which mount SetModel
    /// should refresh.
    /// </summary>
    private int iClickIll;
    private int iSelectIll;

    private PetSkill clickSkill;

    //数据
    private static List<Illustrated> allIllustrated;

    private Illustrated selectedIllustrated;
    private MountVisualize selectedVisualize;

    /// <summary>
    /// Single panel instance; Free clears it, so the next Instance call builds a new object that
    /// must be given Init again.
    /// </summary>
    private static MountIllustratedGUI mountIllGUI;
    
    private MountIllustratedGUI ()
    {
    }

    /// <summary>
    /// Lazily creates the panel; it does not call Init, so callers must do that before drawing.
    /// </summary>
    public static MountIllustratedGUI Instance ()
    {
        if (mountIllGUI == null) {
            mountIllGUI = new MountIllustratedGUI ();
        }
        return mountIllGUI;
    }

    /// <summary>
    /// Builds layout, panel data, slides and model view, then loads data, icons and model requests.
    /// The slides must exist before InitMountData, because that call selects the first mount and
    /// SetCurrIll writes to limitAttrSlide and foreverAttrSlide.
    /// </summary>
    public void Init ()
    {
        guiRes = new GUIResource ("MountIllustratedGUI");

        guiData = new GuiData ();
        guiData.isShow = false;
        guiData.id = (int)PanelID.MountIllustratedGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        guiData.isSingleUI = true;

        // All three scrolls share the input manager and the same settings; only their hit areas
        // differ.
        slide = new Slide (guiRes.rects[39], Control.inputManager, -1f, SlideType.LeftRight, 1000f);
        limitAttrSlide = new Slide (guiRes.rects[48], Control.inputManager, -1f, SlideType.LeftRight, 1000f);
        foreverAttrSlide = new Slide (guiRes.rects[50], Control.inputManager, -1f, SlideType.LeftRight, 1000f);

        // The layout rect is relative to the panel, but ModelView gets it shifted by the panel
        // origin, while ShowWindow draws the render target at the unshifted rect inside the panel
        // group.
        Rect mountModelRect = guiRes.rects[7];
        mountModelRect.x += guiData.x;
        mountModelRect.y += guiData.y;
        modelView = new ModelView (mountModelRect, null, 1, ViewMode.RenderBufferMode, 0.7f);

        visualRects = new Rect[16];
        visualRects[0] = guiRes.rects[32];
        visualRects[1] = guiRes.rects[4];
        visualRects[2] = guiRes.rects[5];

        visualNameRects = new Rect[16];
        visualNameRects[0] = guiRes.rects[38];
        visualNameRects[1] = guiRes.rects[40];
        visualNameRects[2] = guiRes.rects[41];

        skillIconRects = new Rect[16];
        skillIconRects[0] = guiRes.rects[33];
        skillIconRects[1] = guiRes.rects[34];
        skillIconRects[2] = guiRes.rects[35];

        skillNameRects = new Rect[16];
        skillNameRects[0] = guiRes.rects[43];
        skillNameRects[1] = guiRes.rects[44];
        skillNameRects[2] = guiRes.rects[45];

        // Icons and model requests need allIllustrated filled, so this order matters.
        InitMountData ();
        LoadIcons ();
        LoadModels ();
    }

    /// <summary>
    /// Reads both tables only while the static list is null or empty, so a reopened panel reuses
    /// the parsed entries and only reselects the first mount.
    /// </summary>
    private void InitMountData ()
    {
        // Form rows are read first and grouped by mount id, so the catalogue loop below can attach
        // them in one lookup.
        if (MountIllustratedGUI.allIllustrated == null || MountIllustratedGUI.allIllustrated.Count <= 0) {
            Dictionary<int, List<MountVisualize>> allVisualize = new Dictionary<int, List<MountVisualize>> ();
            // Form row layout: short count, then per row int mount id, byte level, name, int icon
            // resource id, skin texture name, hidden skin names, extra visual spec, then a string
            // and an int that are read only to move past them.
            FileIO visualizeFile = Resource.ReadTable ("ti_zuoqi_jinhua.dat", true);
            if (visualizeFile != null) {
                try {
                    // A read failure jumps to the catch, keeping the rows read so far; the file is
                    // still closed afterwards.
                    int listCount = visualizeFile.GetShort ();
                    for (int i = 0; i < listCount; ++i) {
                        int mountId = visualizeFile.GetInt ();
                        MountVisualize visualizeItem = new MountVisualize ();
                        visualizeItem.iLevel = visualizeFile.GetByte ();
                        visualizeItem.strName = visualizeFile.GetString ();
                        visualizeItem.strIcon = Resource.GetResourceName (visualizeFile.GetInt ());
                        visualizeItem.strSkinTex = visualizeFile.GetString ();
                        visualizeItem.InitHideSkinNames (visualizeFile.GetString ());
                        visualizeItem.InitExtraVisual (visualizeFile.GetString ());
                        // These two reads must stay even though their values are dropped, or every
                        // following row would be read from the wrong position.
                        visualizeFile.GetString ();
                        visualizeFile.GetInt ();

                        // Forms keep the file order within each mount, which is the order the form
                        // slots are drawn in.
                        if (!allVisualize.ContainsKey (mountId)) {
                            allVisualize.Add (mountId, new List<MountVisualize> ());
                        }
                        allVisualize[mountId].Add (visualizeItem);
                    }
                } catch (Exception) {
                }
                visualizeFile.Close ();
            }

            MountIllustratedGUI.allIllustrated = new List<Illustrated> ();
            // Catalogue row layout: short count, then int id, name, byte quality, int icon id, int
            // model id, limited-time attribute string, permanent attribute string, skill string,
            // int get id.
            FileIO file = Resource.ReadTable ("ti_zuoqi_tujian.dat", true);
            if (file != null) {
                try {
                    int numSkills = file.GetShort ();
                    for (int i = 0; i < numSkills; ++i) {
                        Illustrated illItem = new Illustrated ();
                        illItem.iReadId = file.GetInt ();
                        illItem.strName = file.GetString ();
                        illItem.bQuality = file.GetByte ();
                        illItem.strIcon = Resource.GetResourceName (file.GetInt ());
                        illItem.strModel = Resource.GetResourceName (file.GetInt ());

                        illItem.limitAttr = new Dictionary<string, string> ();
                        illItem.foreverAttr = new Dictionary<string, string> ();
                        // Each call writes into its own map; a failing item inside is skipped by
                        // InitAttr, not by the outer catch.
                        illItem.InitAttr (ref illItem.limitAttr, file.GetString ());
                        illItem.InitAttr (ref illItem.foreverAttr, file.GetString ());

                        illItem.InitSkillData (file.GetString ());

                        illItem.iGetId = file.GetInt ();

                        // A mount with no form rows keeps visualize null, which ShowWindow and
                        // SetCurrIll treat as having no forms.
                        if (allVisualize.ContainsKey (illItem.iReadId)) {
                            illItem.visualize = allVisualize[illItem.iReadId].ToArray ();
                        }

                        MountIllustratedGUI.allIllustrated.Add (illItem);
                    }
                } catch (Exception) {
                }
                file.Close ();
            }

            allVisualize.Clear ();
        }

        // Picks the first mount; no model is attached yet, so SetIllVisual does nothing and the
        // model view gets null until SetModel delivers the model.
        if (allIllustrated.Count > 0) {
            iSelectIll = 0;
            SetCurrIll (allIllustrated[iSelectIll]);
        }
    }

    

    /// <summary>
    /// Fetches icon textures for every mount, form and skill by name; FreeAllResources frees them
    /// by the same names.
    /// </summary>
    private void LoadIcons ()
    {
        if (allIllustrated.Count <= 0) {
            return;
        }

        for (int i = 0; i < allIllustrated.Count; ++i) {
            if (allIllustrated[i] == null) {
                continue;
            }

            allIllustrated[i].tex = Resource.GetIcon (allIllustrated[i].strIcon);
            
            if (allIllustrated[i].visualize != null) {
                for (int j = 0; j < allIllustrated[i].visualize.Length; j++) {
                    allIllustrated[i].visualize[j].icon = Resource.GetIcon (allIllustrated[i].visualize[j].strIcon);
                }
                
            }

            if (allIllustrated[i].skills != null) {
                for (int j = 0; j < allIllustrated[i].skills.Length; j++) {
                    allIllustrated[i].skills[j].icon = Resource.GetIcon (allIllustrated[i].skills[j].strIcon);
                }
            }
        }
    }

    /// <summary>
    /// Queues one model request per mount, using iReadId as both the request id and the model id.
    /// SetModel matches on that same id when the object is handed back.
    /// </summary>
    private void LoadModels ()
    {
        if (allIllustrated.Count <= 0) {
            return;
        }

        for (int i = 0; i < MountIllustratedGUI.allIllustrated.Count; ++i) {
            if (allIllustrated[i] == null) {
                continue;
            }

            ModelViewSync modelViewSyncData = new ModelViewSync ();
            modelViewSyncData.id = allIllustrated[i].iReadId;
            modelViewSyncData.iModelId = allIllustrated[i].iReadId;
            modelViewSyncData.iInGUI = (int)PanelID.MountIllustratedGUI;
            modelViewSyncData.smallType = guiData.id;
            modelViewSyncData.strName = allIllustrated[i].strName;
            modelViewSyncData.strModelName = allIllustrated[i].strModel;

            Control.assetManager.SetActorBornAsset (modelViewSyncData);
        }
    }

    /// <summary>
    /// Destroys each mount's model object and frees its icons, form icons and skill icons. The
    /// entries themselves stay in the static list for the next Init.
    /// </summary>
    private void FreeAllResources ()
    {
        if (allIllustrated.Count <= 0) {
            return;
        }

        foreach (Illustrated illItem in allIllustrated) {
            if (illItem.modelShow != null) {
                GameObject.Destroy (illItem.modelShow);
                illItem.modelShow = null;
            }

            if (illItem.tex != null) {
                Resource.FreeIcon (illItem.strIcon);
                illItem.tex = null;
            }

            if (illItem.visualize != null) {
                for (int j = 0; j < illItem.visualize.Length; j++) {
                    Resource.FreeIcon (illItem.visualize[j].strIcon);
                }
            }

            if (illItem.skills != null) {
                for (int j = 0; j < illItem.skills.Length; j++) {
                    Resource.FreeIcon (illItem.skills[j].strIcon);
                }
            }
        }
    }

    /// <summary>
    /// Tears the panel down and clears the singleton; the parsed catalogue survives, but its icons
    /// and models have to be loaded again by the next Init.
    /// </summary>
    public void Free ()
    {
        modelView.Free ();

        guiRes.Free ();
        MountIllustratedGUI.mountIllGUI = null;
        
        FreeAllResources ();
    }

    public void Open ()
    {
        guiData.isShow = true;
    }

    /// <summary>
    /// Closing also frees, so this instance cannot be reopened; a new one comes from Instance and
    /// Init.
    /// </summary>
    public void Close ()
    {
        guiData.isShow = false;
        Free ();
    }

    /// <summary>
    /// The group puts the origin at the panel corner, so every layout rect used inside ShowWindow
    /// is panel-relative.
    /// </summary>
    public void Draw ()
    {
        if (guiData != null && guiData.isShow == true) {
            GUI.BeginGroup (new Rect (guiData.x, guiData.y, guiData.width, guiData.height));
            ShowWindow (guiData.id);
            GUI.EndGroup ();
        }
    }

    /// <summary>
    /// Immediate-mode drawing: later calls paint over earlier ones, so the order of backgrounds,
    /// frames, icons and labels sets the layering.
    /// </summary>
    private void ShowWindow (int iWindowID)
    {
        GUI.Label (guiRes.rects[42], S._ ("坐骑图鉴"), CommonText.str30leftStyles[0]);
        GUI.DrawTexture (guiRes.rects[8], guiRes.images[8]);

        // Three form slot backgrounds are always drawn, even for a mount with fewer forms.
        GUI.DrawTexture (guiRes.rects[32], guiRes.images[32]);
        GUI.DrawTexture (guiRes.rects[4], guiRes.images[32]);
        GUI.DrawTexture (guiRes.rects[5], guiRes.images[32]);

        GUI.DrawTexture (guiRes.rects[46], guiRes.images[46]);
        GUI.DrawTexture (guiRes.rects[54], guiRes.images[54]);
        GUI.DrawTexture (guiRes.rects[15], guiRes.images[15]);

        GUI.DrawTexture (guiRes.rects[28], guiRes.images[28]);
        DrawAllMount ();        

        GUI.DrawTexture (guiRes.rects[6], guiRes.images[6]);
        GUI.Label (guiRes.rects[11], S._("坐骑详解"), CommonText.str24middleStyles[5]);

        Graphics.DrawTextureWithPixBorder (guiRes.rects[12], guiRes.images[12], 30);
        Graphics.DrawTextureWithPixBorder (guiRes.rects[21], guiRes.images[12], 30);
        GUI.Label (guiRes.rects[13], S._("限时坐骑"), CommonText.str24middleStyles[5]);
        GUI.Label (guiRes.rects[22], S._("永久坐骑"), CommonText.str24middleStyles[5]);

        Graphics.DrawTextureWithPixBorder (guiRes.rects[30], guiRes.images[12], 30);
        GUI.Label (guiRes.rects[31], S._("技    能"), CommonText.str24middleStyles[5]);

        // With no mount selected, the else branch draws three placeholder form labels and empty
        // slots instead.
        if (selectedIllustrated != null) {
            if (selectedVisualize != null) {
                GUI.Label (guiRes.rects[47], selectedVisualize.strName, CommonText.str26middleStyles[9]);
            }

            // Draws one slot per form, up to the number of form rects.
            if (selectedIllustrated.visualize != null) {
                for (int i = 0; i < visualRects.Length; ++i) {
                    if (i >= selectedIllustrated.visualize.Length) {
                        break;
                    }

                    // The selection frame is drawn before the icon, so it sits beneath it.
                    if (i == iSelectVisualize) {
                        GUI.DrawTexture (visualRects[i], CommonTexture2.SelectFrameSquare);
                    }

                    // The button has an empty style, so it is only an invisible hit area over the
                    // slot; a click records the slot and raises event 2.
                    if (GUI.Button (visualRects[i], string.Empty, CommonStyle.rectEmptyButtonStyle)) {
                        iClickVisualize = i;
                        GUIEvent (2);
                    }
                    
                    // Uses Unity's implicit bool conversion on the texture, so an icon that did
                    // not load is simply not drawn.
                    if (selectedIllustrated.visualize[i].icon) {
                        GUI.DrawTexture (visualRects[i], selectedIllustrated.visualize[i].icon);
                    }

                    GUI.Label (visualNameRects[i], selectedIllustrated.visualize[i].strName, CommonText.str20middleStyles[10]);
                }
            }

			// Draws up to one slot per skill icon rect; each invisible button raises event 3 with
			// that skill.
			if (selectedIllustrated.skills != null) {
                for (int i = 0; i < selectedIllustrated.skills.Length; i++) {
                    if (i >= skillIconRects.Length) {
                        break;
                    }

                    GUI.Label (skillNameRects[i], selectedIllustrated.skills[i].strName, CommonText.str20middleStyles[10]);
                    GUI.DrawTexture (skillIconRects[i], selectedIllustrated.skills[i].icon);
                
                    if (GUI.Button (skillIconRects[i], string.Empty, GUIStyle.none)) {
                        clickSkill = selectedIllustrated.skills[i];
                        GUIEvent (3);
                    }
                }

                // Connector images go between slots: one for two skills, two for three or more,
                // none for a single skill.
                if (selectedIllustrated.skills.Length > 2) {
                    GUI.DrawTexture (guiRes.rects[36], guiRes.images[36]);
                    GUI.DrawTexture (guiRes.rects[37], guiRes.images[36]);
                } else if (selectedIllustrated.skills.Length > 1) {
                    GUI.DrawTexture (guiRes.rects[36], guiRes.images[36]);
                }
            }

            // The limited-time list and the permanent list each use their own area, row, label and
            // value rects and their own slide.
            DrawAttrList (selectedIllustrated.limitAttr, guiRes.rects[48], guiRes.rects[49], limitAttrSlide, 
                guiRes.rects[16], guiRes.rects[14], guiRes.rects[14]);
            DrawAttrList (selectedIllustrated.foreverAttr, guiRes.rects[50], guiRes.rects[51], foreverAttrSlide, 
                guiRes.rects[24], guiRes.rects[23], guiRes.rects[23]);
            
        } else {
            // Placeholder for the three form slots, labelled initial, advanced and final, shown
            // before any mount is selected.
            GUI.Label (guiRes.rects[38], S._("初始形态"), CommonText.str20middleStyles[10]);
            GUI.DrawTexture (guiRes.rects[33], guiRes.images[33]);
            GUI.DrawTexture (guiRes.rects[36], guiRes.images[36]);
            
            GUI.Label (guiRes.rects[40], S._("进阶形态"), CommonText.str20middleStyles[10]);
            GUI.DrawTexture (guiRes.rects[34], guiRes.images[33]);
            GUI.DrawTexture (guiRes.rects[37], guiRes.images[36]);
            
            GUI.Label (guiRes.rects[41], S._("终极形态"), CommonText.str20middleStyles[10]);
            GUI.DrawTexture (guiRes.rects[35], guiRes.images[33]);
        }

        // Shown only once the model view has a render target.
        if (modelView.RenderTarget) {
            GUI.DrawTexture (guiRes.rects[7], modelView.RenderTarget);
        }

        // Get button raises event 4, which opens the drop info for the selected mount.
        if (MyGUI.Button (guiRes.rects[3], S._("获取"), CommonStyle.buttonStyle32)) {
            GUIEvent (4);
        }

        // Return button raises event 0, which closes the panel.
        if (GUI.Button (guiRes.rects[2], string.Empty, CommonStyle.returnButtonStyle)) {
            GUIEvent (0);
        }
    }

    /// <summary>
    /// Lays mount icons left to right inside the strip's clip group, one cell per entry.
    /// </summary>
    private void DrawAllMount ()
    {
        if (allIllustrated == null || allIllustrated.Count <= 0) {
            return;
        }
        
        // The cell origin is moved into the group's own coordinates and shifted by the scroll
        // position. With a cell width of 100 and CurrSlidePos of -250, icon i lands at rects[9].x
        // - 250 - rects[64].x + 100 × i.
        Vector2 iconPos = new Vector2 (slide.CurrSlidePos - guiRes.rects[64].x, -guiRes.rects[64].y);
        GUI.BeginGroup (guiRes.rects[39]);
        for (int i = 0; i < allIllustrated.Count; ++i) {
            // Each icon layers a frame, a selected highlight when it is the current mount, the
            // mount texture, and an invisible button that raises event 1.
            Rect rectIcon = OffsetRect (guiRes.rects[9], iconPos);
            GUI.DrawTexture (rectIcon, guiRes.images[9]);

            if (i == iSelectIll) {
                GUI.DrawTexture (rectIcon, guiRes.images[10]);
            }

            GUI.DrawTexture (rectIcon, allIllustrated[i].tex);
            if (GUI.Button (rectIcon, string.Empty, GUIStyle.none)) {
                iClickIll = i;
                GUIEvent (1);
            }

            // The step between icons is the cell rect's width.
            iconPos.x += guiRes.rects[64].width;
        }
        GUI.EndGroup ();
    }

    /// <summary>
    /// Draws one row per map entry inside a clip group. The duration rect is the first row's cell:
    /// its position moves rows into group coordinates, and its height is the row step.
    /// </summary>
    private void DrawAttrList (Dictionary<string, string> attrList, Rect area, Rect duration, Slide slide, Rect attrName, Rect valueBg, Rect value)
    {
        if (attrList == null || attrList.Count < 1) {
            return;
        }

        // Scroll is vertical: the slide position shifts the y offset, and each row adds
        // duration.height, so with height 30 the third row sits 60 below the first.
        Vector2 pos = new Vector2 (-duration.x, slide.CurrSlidePos - duration.y);
        GUI.BeginGroup (area);
        foreach (var item in attrList) {
            GUI.Label (OffsetRect (attrName, pos), item.Key, CommonText.str20leftStyles[0]);
            GUI.DrawTexture (OffsetRect (valueBg, pos), guiRes.images[14]);
            GUI.Label (OffsetRect (value, pos), item.Value, CommonText.str20middleStyles[0]);

            pos.y += duration.height;
        }
        GUI.EndGroup ();
    }

    /// <summary>
    /// Returns the same-size rect moved by pos.
    /// </summary>
    private Rect OffsetRect (Rect rect, Vector2 pos)
    {
        return new Rect (rect.x + pos.x, rect.y + pos.y, rect.width, rect.height);
    }

    /// <summary>
    /// Attaches a loaded model to the mount with the matching iReadId. It stops at the first match,
    /// and if that mount is selected it reapplies the selection so the skin and model view use the
    /// new object.
    /// </summary>
    public void SetModel (int id, GameObject gb)
    {
        if (allIllustrated.Count <= 0) {
            return;
        }
        
        for (int i = 0; i < allIllustrated.Count; i++) {
            if (allIllustrated[i] == null) {
                continue;
            }

            if (allIllustrated[i].iReadId == id) {
                allIllustrated[i].modelShow = gb;
                if (i == iSelectIll) {
                    SetCurrIll (allIllustrated[i]);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Makes ill current and resets the form choice to the first form; if the mount has no forms,
    /// selectedVisualize becomes null. Passing null clears the selection and touches nothing else.
    /// </summary>
    private void SetCurrIll (Illustrated ill)
    {
        selectedIllustrated = ill;
        if (ill == null) {
            return;
        }

        // Applies the first form's skin and extra pieces, which only takes effect once modelShow
        // is set.
        if (selectedIllustrated.visualize != null && selectedIllustrated.visualize.Length > 0) {
            iSelectVisualize = 0;
            selectedVisualize = selectedIllustrated.visualize[iSelectVisualize];
            SetIllVisual (selectedIllustrated.visualize[iSelectVisualize], ill);
        } else {
            iSelectVisualize = 0;
            selectedVisualize = null;
        }

        // Scroll length is rows × row height, using the limited-time row rect for both lists. For
        // example, five rows of height 30 give 150, and scrolling is on because five is more than
        // three.
        if (ill.limitAttr != null) {
            limitAttrSlide.MaxLength = ill.limitAttr.Count * guiRes.rects[49].height;
            canLimitAttrSlideUpdate = ill.limitAttr.Count > 3;
        }

        if (ill.foreverAttr != null) {
            foreverAttrSlide.MaxLength = ill.foreverAttr.Count * guiRes.rects[49].height;
            canForeverAttrSlideUpdate = ill.foreverAttr.Count > 3;
        }
        
        // Hands the model view the current object, which may still be null before SetModel runs.
        modelView.SetModel (selectedIllustrated.modelShow);
    }

    /// <summary>
    /// Dresses the mount's model for one form: swaps the skin texture, then requests one extra
    /// visual asset per bone.
    /// </summary>
    private void SetIllVisual (MountVisualize visualize, Illustrated ill)
    {
        // With no model yet, nothing happens; SetModel later reruns SetCurrIll, which calls this
        // again.
        if (ill != null && ill.modelShow != null && visualize != null) {
            // The previous skin texture is released by its stored name before that name is
            // overwritten.
            if (ill.skinTex != null) {
                Resource.FreeIcon (ill.strSkinTex);
            }

            ill.strSkinTex = visualize.strSkinTex;
            ill.skinTex = Resource.GetIcon (ill.strSkinTex);
            Utils.ChangeSkinTexture (ill.modelShow, ill.skinTex);

            // 额外视觉
            for (int i = 0; i < visualize.extraVisualBones.Length; ++i) {
                // extraVisualName and extraVisualBones are read at the same index, so the name
                // array must be at least as long as the bones array. The mount id and bone go with
                // each request; SetExtraVisual receives them back to place the loaded object.
                MountVisualSync mountSync = new MountVisualSync (visualize.extraVisualName[i]);
                mountSync.strBlindBones = visualize.extraVisualBones[i];
                mountSync.iGUI = (int)PanelID.MountIllustratedGUI;
                mountSync.iReal = ill.iReadId;
                mountSync.iVisualize = visualize.iLevel;
                mountSync.mount = ill.modelShow;
                Control.assetManager.LoadAsset (mountSync);
            }
        }
    }

    /// <summary>
    /// Places a loaded extra visual object on a bone of the mount whose iReadId equals guid,
    /// replacing anything already on that bone. If no matching mount has that bone, the object is
    /// destroyed at the end.
    /// </summary>
    public void SetExtraVisual (int guid, int visualizeLevel, string bones, GameObject model)
    {
        if (allIllustrated.Count <= 0) {
            return;
        }
        
        foreach (Illustrated ill in allIllustrated) {
            if (ill == null) {
                continue;
            }

            if (ill.iReadId == guid) {
                Transform blindBoneTrans = null;
                // If the bone already holds an object, the new one reuses that object's parent and
                // the old one is destroyed; a null entry means the bone still has to be looked up
                // on the model.
                if (ill.extraVisual.ContainsKey (bones)) {
                    if (ill.extraVisual[bones] != null) {
                        blindBoneTrans = ill.extraVisual[bones].transform.parent;
                        GameObject oldModel = ill.extraVisual[bones];
                        // Detaching first takes the old object out of the bone right away, since
                        // Unity defers Destroy until the end of the frame.
                        oldModel.transform.parent = null;
                        GameObject.Destroy (oldModel);
                    } else {
                        GameObject bb = Utils.GetBodyBone (ill.modelShow, bones);
                        if (bb != null) {
                            blindBoneTrans = bb.transform;
                        }
                    }
                } else {
                    // A first visit to this bone registers a null placeholder, even if the bone is
                    // not found on the model.
                    GameObject bb = Utils.GetBodyBone (ill.modelShow, bones);
                    if (bb != null) {
                        blindBoneTrans = bb.transform;
                    }
                    ill.extraVisual.Add (bones, null);
                }
                
                // Snaps the object to the bone origin with no rotation, records it, and refreshes
                // the rendered view.
                if (blindBoneTrans != null) {
                    model.transform.parent = blindBoneTrans;
                    model.transform.localRotation = Quaternion.identity;
                    model.transform.localPosition = Vector3.zero;
                    ill.extraVisual[bones] = model;

                    modelView.UpdateToView ();
                    return;
                }
            }
        }

        // Reached when no mount matched or no bone transform was found.
        GameObject.Destroy (model);
    }

    public GuiData GetGUIData ()
    {
        return guiData;
    }

    /// <summary>
    /// Handles panel events: 0 closes, 1 selects a mount, 2 selects a form, 3 opens a skill
    /// description, 4 opens drop info.
    /// </summary>
    public void GUIEvent (int eventType)
    {
        // The event type is recorded on the GUI manager before the focus and input checks, so it
        // is stored even when the event is ignored.
        Control.guiManager.currentEventType = eventType;
        if (!guiData.isFocus || !Control.inputManager.GetState ()) {
            return;
        }
        switch (eventType) {
            case 0:
                Control.guiManager.CloseGUI ();
                break;
            // Switches mounts only when a different icon was clicked; SetCurrIll then resets the
            // form to the first one.
            case 1:
                if (iClickIll != iSelectIll) {
                    iSelectIll = iClickIll;
                    SetCurrIll (allIllustrated[iSelectIll]);
                }

                break;
            // Relies on the clicked slot being within the current mount's visualize array, which
            // ShowWindow ensures by drawing only that many slots.
            case 2:
                if (selectedIllustrated == null) {
                    return;
                }

                if (iClickVisualize != iSelectVisualize) {
                    iSelectVisualize = iClickVisualize;
                    selectedVisualize = selectedIllustrated.visualize[iSelectVisualize];
                    SetIllVisual (selectedVisualize, selectedIllustrated);
                }
                break;
            // Passes the skill's name, description, icon and quality; the constant 1 is passed as
            // given.
            case 3:
                if (clickSkill != null) {
                    Control.guiManager.OpenGUI (new ShowSkillDesGUI (clickSkill.strName, clickSkill.strDes, 1, clickSkill.icon, clickSkill.Quality));
                }
                break;
            case 4:
                if (selectedIllustrated != null) {
                    Control.guiManager.OpenGUI (new PropsDropInfoGUI (selectedIllustrated.iGetId));
                }
                break;
        }
    }

    /// <summary>
    /// Focus also turns the three scroll controls on or off, so an unfocused panel ignores drag
    /// input.
    /// </summary>
    public void SetFoucs (bool ok)
    {
        guiData.isFocus = ok;
        slide.Enable = ok;
        limitAttrSlide.Enable = ok;
        foreverAttrSlide.Enable = ok;
    }

    /// <summary>
    /// Per-frame update, only while focused: the model view, the icon strip scroll, and the
    /// attribute scrolls whose lists are longer than three rows.
    /// </summary>
    public void Action ()
    {
        if (guiData == null || !guiData.isFocus) {
            return;
        }
        if (modelView != null) {
            modelView.Update ();
        }
        slide.Update ();
        if (canLimitAttrSlideUpdate) {
            limitAttrSlide.Update ();
        }
        if (canForeverAttrSlideUpdate) {
            foreverAttrSlide.Update ();
        }
    }

    /// <summary>
    /// Always returns -1; this panel reports no clicked button index.
    /// </summary>
    public int CurrentClickButton ()
    {
        return -1;
    }

    /// <summary>
    /// Has no hint box to draw; the body is empty.
    /// </summary>
    public void DrawHintBox (Rect targetposition, bool showme, HintType type)
    {
    }

    /// <summary>
    /// Empty; this panel registers no extra resource list.
    /// </summary>
    public void SetGUIResourceList ()
    {
    }
}
