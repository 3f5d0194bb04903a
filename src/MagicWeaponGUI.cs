/*
 * Runs a magic-weapon window with three tabs, selected by MagicWeaponGUITag. The Baptize tab
 * equips, summons and re-rolls weapon attributes, the Feed tab levels up weapon fragments, and the
 * Skill tab learns and equips boss skills. Init must run first, because it builds the three
 * GUIResource layouts, guiData, the slides and the main ModelView that every other method reads.
 * Open then prepares MagicWeaponManager data, each frame Action scrolls the active list and keeps
 * the main model in step with selected_slot, and Draw hands off to one tab drawer. Models load
 * asynchronously through ModelLoadReq, and Close releases icons, layouts and models.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MagicWeaponGUI : IGUI
{
    //控件编译器类，自动生成的
    private GUIResource guiRes;
    //GUI的基础数据类，自动生成的，供UIManager管理用
    private GuiData guiData;

    /// <summary>
    /// The tab grid indexes this array with (int)selected_tag, so the order of these labels must
    /// match the numeric values of MagicWeaponGUITag.
    /// </summary>
    private readonly string[] tag_names = new string[]{S._("技能"), S._("培养"), S._("血炼")};
    /// <summary>
    /// Built in Init and shown by the help button at the end of DrawBaptize through ExplainGUI.
    /// </summary>
    private string strExplain = string.Empty;

    /// <summary>
    /// Decides which slide Action updates and which drawer WindowFunc calls. It is set by the
    /// constructor and the tab grid, and it switches to Feed when an empty unlocked slot is
    /// clicked.
    /// </summary>
    private MagicWeaponGUITag selected_tag = MagicWeaponGUITag.Baptize;
    /// <summary>
    /// Renders the weapon of selected_slot on the Baptize tab. Action loads and unloads its model,
    /// and Close destroys the model and frees the view.
    /// </summary>
    private ModelView main_model_view = null;
    /// <summary>
    /// Holds one preview view per weapon row on the Feed tab, keyed by the weapon instance.
    /// DrawFeed creates each view the first time that row is drawn and starts its model load, and
    /// Close destroys the models and frees the views.
    /// </summary>
    Dictionary<MagicWeapon, ModelView> model_views = new Dictionary<MagicWeapon, ModelView>();

    /// <summary>
    /// The weapon whose model is loaded, or still loading, into main_model_view. Action compares
    /// its id with selected_slot to decide whether to swap the model.
    /// </summary>
    private MagicWeapon showing_weapon = null;

    /// <summary>
    /// Scrolls the Baptize attribute list inside rects[87]. Its CurrSlidePos is added to each row's
    /// y.
    /// </summary>
    private Slide slide;
    /// <summary>
    /// When this is null, DrawBaptize fills it with the first unlocked slot that holds a weapon.
    /// Clicking a slot replaces it.
    /// </summary>
    private MagicWeaponSlot selected_slot;

    private GUIStyle lock_toggle_style;


    /// <summary>
    /// Layout of the Feed tab. feed_slide scrolls its weapon list inside rects[1].
    /// </summary>
    private GUIResource feedGuiRes;
    private Slide feed_slide;

    /// <summary>
    /// Layout of the Skill tab. monster_slide scrolls the boss manual list inside rects[4].
    /// </summary>
    private GUIResource skillGuiRes;
    private Slide monster_slide;
    string strFeedTips = string.Empty;
    string strSkillTips = string.Empty;

    /// <summary>
    /// Rebuilt on every DrawBaptize frame from the slot_id of each activated attribute that is
    /// locked. Its count selects the BaptizeReq, and a copy of it is sent with the baptize request.
    /// </summary>
    private List<byte> locked_attis = new List<byte>();

    /// <summary>
    /// Only records the starting tab. The layouts and views don't exist until Init runs.
    /// </summary>
    public MagicWeaponGUI(MagicWeaponGUITag selected_tag = MagicWeaponGUITag.Baptize)
    {
        this.selected_tag = selected_tag;
    }

    /// <summary>
    /// Registers the Baptize and Feed layouts with the GUI manager. Call it after Init, because
    /// these fields are only assigned there.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
        Control.guiManager.guiResources.Add(feedGuiRes);
    }

    /// <summary>
    /// The skill shown in the Skill tab's detail panel. The equip, unequip, upgrade and drop-info
    /// handlers in GUIEvent act on it.
    /// </summary>
    MagicWeaponSkill  selected_skill;
    /// <summary>
    /// Label of the learn/upgrade button, set in DrawSkill. GUIEvent also inserts it into the tip
    /// shown when no weapon is activated.
    /// </summary>
    string  btn_content = string.Empty;
    GUIStyle extra_style;
    /// <summary>
    /// Builds all state the window needs: the three layouts, guiData sized from the Baptize layout,
    /// the main preview, the three slides, the button style and the help texts.
    /// </summary>
    public void Init()
    {
        guiRes = new GUIResource("MagicWeaponBaptizeGUI", true);
        feedGuiRes = new GUIResource("MagicWeaponFeedGUI", true);
        skillGuiRes = new GUIResource("MagicWeaponSkillGUI", true);
        //新建数据对象
        guiData = new GuiData();
        //这个页面的数据对象
        guiData.isShow = false;
        //本GUI的Id
        guiData.id = (int)GUIWindowsId.MAGIC_WEAPON;
        //本GUI的位置，从自动生成代码中得到
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        //本GUI的宽高，从自动生成代码中得到
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        // Layout rects are relative to the window, so OffsetRect adds the window origin to reach
        // screen space. For example, rects[20] at (20,30) in a window at (100,50) becomes
        // (120,80).
        main_model_view = new ModelView(OffsetRect(guiRes.rects[20], guiData.x, guiData.y), null, -1.0f, ViewMode.RenderBufferMode, 1.6f, 512, 512,0.0f);

        lock_toggle_style = new GUIStyle(CommonStyle.buttonStyle7);
        lock_toggle_style.fontSize = CommonFont.Size16;

        // Each slide gets the same area its list group uses later, moved into screen space in the
        // same way as the preview.
        slide = new Slide(OffsetRect(guiRes.rects[87], guiData.x, guiData.y), Control.inputManager, -1.0f, SlideType.UpDown, 1000.0f);

        feed_slide = new Slide(OffsetRect(feedGuiRes.rects[1], guiData.x, guiData.y), Control.inputManager, -1.0f, SlideType.UpDown, 1000.0f);

        monster_slide = new Slide(OffsetRect(skillGuiRes.rects[4], guiData.x, guiData.y), Control.inputManager, -1.0f, SlideType.UpDown, 1000.0f);

        extra_style = new GUIStyle(CommonStyle.buttonStyle);
        extra_style.fontSize = CommonFont.Size18;

        // Help text for the Baptize tab, joined from five numbered lines.
        strExplain = S._("1）当前所有驾驭法宝的血炼属性会全部累加到角色身上；\n")+
            S._("2）您可以从当前驾驭的法宝中召唤一个出现在主角身边；\n")
            + S._("3）法宝技能的冷却时间取决已拥有法宝的最高品阶；\n")
            + S._("4）您必须召唤出一个法宝，才能使用法宝技能；\n")
            + S._("5）您可在法宝收集界面，提升法宝的品阶。");

        // Footer texts, drawn at the bottom of the Feed and Skill tabs.
        strFeedTips = S._("说明：吞噬碎片可提升碎片的品阶，品阶越高消耗碎片越多，8块碎片的最低品阶视为法宝当前品阶。\n法宝品阶达到1、2、3阶时，可分别激活法宝的3种形态。");
        strSkillTips = S._("说明：击杀各种BOSS将有几率获得精魄，世界BOSS死亡会有额外的精魄撒向野外，可通过采集拾取；\n消耗精魄可以让法宝领悟该BOSS的技能（<color=red>注意：装备法宝技能后，需要将法宝召唤至角色身边才能施放</color>）。");
    }

    /// <summary>
    /// Prepares data before the window is shown. Package data is reloaded when it is missing or
    /// flagged for update, then the manager's weapons and skills are loaded and package changes are
    /// checked.
    /// </summary>
    public void Open()
    {
        if (PackageManager.PackageProps == null || PackageManager.isNeedUpdatePackage)
        {
            Control.packageManager.InitPackageData(true, 1);
        }

        // Runs before isShow is set, because the first Draw already reads magic_weapons,
        // magic_weapon_slots, MonsterManuals and SkillPool.
        MagicWeaponManager.Init(true);
        MagicWeaponManager.InitMagicWeaponSkills(true);
        MagicWeaponManager.CheckPackageChange();

        // Draw and Action do nothing until this flag is set.
        guiData.isShow = true;
    }

    /// <summary>
    /// Tears down everything the tabs loaded: the icons of each weapon and fragment, baptize
    /// requirement, manual and pooled skill, then the three layouts, then the main model and each
    /// cached Feed-tab model.
    /// </summary>
    public void Close()
    {
        for (int i = 0; i < MagicWeaponManager.magic_weapons.Count;++i)
        {
            for(int j = 0;j<MagicWeaponManager.magic_weapons[i].pieces.Count;++j)
            {
                MagicWeaponManager.magic_weapons[i].pieces[j].Free();
            }
            MagicWeaponManager.magic_weapons[i].Free();
        }
        for (int i = 0; i < MagicWeaponManager.baptize_requires.Count;++i )
        {
            MagicWeaponManager.baptize_requires[i].Free();
        }

        for (int i = 0; i < MagicWeaponManager.MonsterManuals.Count; ++i)
        {
            MagicWeaponManager.MonsterManuals[i].FreeIcon();
        }

        foreach (MagicWeaponSkill a in MagicWeaponManager.SkillPool.Values)
        {
            a.FreeIcon();
        }

        guiData.isShow = false;
        skillGuiRes.Free();
        feedGuiRes.Free();
        guiRes.Free();

        // SetModel(null) returns the model it held, and that returned object is what gets
        // destroyed. The asset is released only when a weapon was being shown.
        if (showing_weapon != null)
        {
            UnityEngine.Object.DestroyImmediate(main_model_view.SetModel(null));
            AssetManager.Instance.UnLoadAsset(showing_weapon.model_file);
            showing_weapon = null;
        }
        main_model_view.Free();

        // For each cached preview, destroys its model, frees the view and unloads the weapon's
        // model file.
        foreach (MagicWeapon i in model_views.Keys)
        {
            UnityEngine.Object.DestroyImmediate(model_views[i].SetModel(null));
            model_views[i].Free();
            AssetManager.Instance.UnLoadAsset(i.model_file);
        }
    }

    /// <summary>
    /// Per-frame update, skipped unless the window is both focused and shown. It scrolls the active
    /// tab's list and keeps main_model_view showing the weapon of selected_slot.
    /// </summary>
    public void Action()
    {

        if (guiData.isFocus == false || guiData.isShow == false)
        {
            return;
        }
        switch(selected_tag)
        {
            case MagicWeaponGUITag.Skill:
                monster_slide.Update();
                break;
            case MagicWeaponGUITag.Feed:
                feed_slide.Update();
                break;
            case MagicWeaponGUITag.Baptize:
                slide.Update();
                break;
        }
        // There are three cases. With nothing shown and a weapon in the slot, the model is loaded.
        // When the slot is emptied, the model is unloaded. When the slot's weapon changes, the old
        // model is unloaded and the new one loaded. For example, if weapon 3 is showing and the
        // user selects a slot with weapon 5, the model for 3 is destroyed and its file unloaded,
        // then 5 is looked up and requested.
        if (showing_weapon == null)
        {
            if (selected_slot != null && selected_slot.magic_weapon_id >=0)
            {
                // If the id isn't found in magic_weapons, showing_weapon stays null and the method
                // returns before main_model_view.Update. The lookup is retried next frame.
                showing_weapon = MagicWeaponManager.magic_weapons.Find((item)=>{return item.id == selected_slot.magic_weapon_id;});
                if(showing_weapon == null)
                {
                    return;
                }
                // The load is asynchronous. ModelLoadReq.OnAssetLoad places the model into the
                // view later, so the view can be empty for some frames.
                AssetManager.Instance.LoadAsset(new ModelLoadReq(showing_weapon, main_model_view), Resource.S_DIR + "ef/sk/");
            }
        }
        else
        {

            // After this branch showing_weapon is null. The next check cannot reach
            // showing_weapon.id, because its first two conditions are the opposite of this one and
            // short-circuit.
            if (selected_slot == null || selected_slot.magic_weapon_id < 0)
            {
                UnityEngine.Object.DestroyImmediate(main_model_view.SetModel(null));
                AssetManager.Instance.UnLoadAsset(showing_weapon.model_file);
                showing_weapon = null;
            }

            if (selected_slot != null && selected_slot.magic_weapon_id >= 0 && selected_slot.magic_weapon_id != showing_weapon.id)
            {
                UnityEngine.Object.DestroyImmediate(main_model_view.SetModel(null));
                AssetManager.Instance.UnLoadAsset(showing_weapon.model_file);

                showing_weapon = null;
                showing_weapon = MagicWeaponManager.magic_weapons.Find((item) => { return item.id == selected_slot.magic_weapon_id; });
                if (showing_weapon == null)
                {
                    return;
                }
                AssetManager.Instance.LoadAsset(new ModelLoadReq(showing_weapon, main_model_view), Resource.S_DIR + "ef/sk/");
            }
        }

        // Runs every frame while focused, whether or not a model has arrived yet.
        main_model_view.Update();
    }

    /// <summary>
    /// Opens a group at the window origin, so every rect used inside WindowFunc is relative to the
    /// window.
    /// </summary>
    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Draws the return button and title, then the active tab, then the tab grid and the badges.
    /// The grid is drawn after the tab body, so a tab change made this frame is first drawn on the
    /// next frame.
    /// </summary>
    private void WindowFunc(int id)
    {
        if (GUI.Button(guiRes.rects[18], "", CommonStyle.returnButtonStyle))
        {
            GUIEvent((int)GUIComponentID.MAGIC_WEAPON_RETURN_MENU_BUTTON);
        }
        GUI.Label(guiRes.rects[33], S._("法宝"), CommonText.str30leftStyles[(int)TextColorMode.white]);

        switch(selected_tag)
        {
            case MagicWeaponGUITag.Skill:
                DrawSkill();
                break;
            case MagicWeaponGUITag.Feed:
                DrawFeed();
                break;
            case MagicWeaponGUITag.Baptize:
                DrawBaptize();
                break;
        }

        // SelectionGrid returns the clicked index, which is cast back into the enum. This relies
        // on the tag_names order matching the enum.
        selected_tag = (MagicWeaponGUITag)GUI.SelectionGrid(guiRes.rects[39], (int)selected_tag, tag_names, 1, CommonStyle.buttonStyle50);
        // The same badge image, images[72], marks each tab that has something actionable according
        // to the manager's counts.
        if (MagicWeaponManager.can_skill_upgrade_count > 0)
        {
            GUI.DrawTexture(guiRes.rects[72], guiRes.images[72]);
        }
        if (MagicWeaponManager.can_feed_count > 0)
        {
            GUI.DrawTexture(guiRes.rects[73], guiRes.images[72]);
        }
        if (MagicWeaponManager.can_baptize_count > 0)
        {
            GUI.DrawTexture(guiRes.rects[27], guiRes.images[72]);
        }
    }

    /// <summary>
    /// Draws the equipped-weapon slots, the selected weapon's preview and buttons, the scrolling
    /// attribute list with lock toggles, and the baptize cost and button.
    /// </summary>
    private void DrawBaptize()
    {
        GUI.DrawTexture(guiRes.rects[44], guiRes.images[44]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[2], guiRes.images[2], 10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[17], guiRes.images[2], 10);
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);
        GUI.DrawTexture(guiRes.rects[32], guiRes.images[32]);
        GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[13], guiRes.images[13], 20);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[15], 20);

        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);

        MyGUI.Label(guiRes.rects[56], S._("最多可同时驾驭3个法宝，必须召唤其中一个到玩家身边才能释放法宝技能"),CommonText.str16middleStyles[11]);

        // Counts the slots that show a weapon. Only when it is above zero is the button for
        // MagicWeaponAttisGUI drawn.
        int equiped_weapon_count = 0;
        float x_index = 0.0f;

        // Slots are laid out left to right. Slot i is drawn at rects[9] moved right by i times
        // rects[10].width.
        for (int i = 0; i < MagicWeaponManager.magic_weapon_slots.Count; ++i)
        {
            MagicWeaponSlot slot = MagicWeaponManager.magic_weapon_slots[i];
            GUI.DrawTexture(OffsetRect(guiRes.rects[9], x_index, 0.0f), guiRes.images[9]);
            // Lock state is recomputed every frame from the player's level. For example, with
            // unlock_lv_req 40 a level 35 player gets lock_flag 1, and the slot shows its unlock
            // level. At level 40 or above it gets 0.
            slot.lock_flag = (byte)(PlayerManager.player.iLevel >= slot.unlock_lv_req? 0:1);
            if(slot.lock_flag == (byte)0)
            {
                // A negative id, or an id missing from magic_weapons, gives null here, and the
                // slot is drawn as empty with a prompt to equip a weapon.
                MagicWeapon weapon = slot.magic_weapon_id >= 0 ? MagicWeaponManager.magic_weapons.Find((item) => { return item.id == slot.magic_weapon_id; }) : null;
                if (weapon != null)
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[9], x_index, 0.0f), weapon.icon);
                    // Picks the first occupied unlocked slot when nothing is selected yet, so the
                    // detail panel and preview have a weapon to show.
                    if(selected_slot == null)
                    {
                        selected_slot = slot;
                    }
                    if(selected_slot == slot)
                    {
                        GUI.DrawTexture(OffsetRect(guiRes.rects[9], x_index, 0.0f), CommonTexture2.SelectFrameCircle);
                    }
                    if(MagicWeaponManager.current_summoned_weapon == weapon.id)
                    {
                        MyGUI.Label(OffsetRect(guiRes.rects[9], x_index, 0.0f), S._("已召唤"), CommonText.str20middleStyles[11]);
                    }
                    MyGUI.Label(OffsetRect(guiRes.rects[91], x_index, 0.0f),weapon.name, CommonText.str16middleStyles[5]);
                    ++equiped_weapon_count;
                }
                else
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[14], x_index, 0.0f), guiRes.images[14]);
                    MyGUI.Label(OffsetRect(guiRes.rects[91], x_index, 0.0f), S._("点击驾驭"), CommonText.str16middleStyles[(int)TextColorMode.orange]);
                      
                }

                // Clicking any unlocked slot selects it. If the slot is empty, the Feed tab is
                // opened as well, because weapons are equipped from there.
                if (GUI.Button(OffsetRect(guiRes.rects[9], x_index, 0.0f), "", CommonStyle.circleEmptyButtonStyle))
                {
                    if (slot.lock_flag == 0)
                    {
                        if(slot.magic_weapon_id < 0)
                        {
                            selected_tag = MagicWeaponGUITag.Feed;
                        }
                        selected_slot = slot;
                    }
                }
            }
            else
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[11], x_index, 0.0f), guiRes.images[11]);
                MyGUI.Label(OffsetRect(guiRes.rects[91], x_index, 0.0f), string.Format(S._("{0}级解锁"), slot.unlock_lv_req), CommonText.str16middleStyles[(int)TextColorMode.lightGray]);
            }
            x_index += guiRes.rects[10].width;
        }

        GUI.BeginGroup(guiRes.rects[86]);
        GUI.EndGroup();

        GUI.BeginGroup(guiRes.rects[87]);
        GUI.EndGroup();

        GUI.Label(guiRes.rects[69], S._("法宝品阶:"), CommonText.str22leftStyles[(int)TextColorMode.yellow]);
        GUI.Label(guiRes.rects[50], S._("技能冷却:"), CommonText.str22leftStyles[(int)TextColorMode.yellow]);
        GUI.Label(guiRes.rects[79], S._("需求道具："), CommonText.str22middleStyles[(int)TextColorMode.orange]);
        GUI.DrawTexture(guiRes.rects[45], guiRes.images[45]);

        GUI.Label(guiRes.rects[85], S._("法宝血炼"), CommonText.str24middleStyles[5]);

        // This branch covers no selection, an empty slot, or a stale weapon id. It draws grayed
        // summon, unequip and baptize buttons, and six placeholder rows that ignore the slide.
        if (selected_slot == null || selected_slot.magic_weapon_id < 0 || !MagicWeaponManager.magic_weapons.Exists((item) => { return item.id == selected_slot.magic_weapon_id; }))
        {
            MyGUI.Label(guiRes.rects[65], S._("无"), CommonText.str30middleStyles[(int)TextColorMode.lightGray]);

            Graphics.DrawGrayTexture(guiRes.rects[4], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[4], S._("召唤"), CommonText.str24middleStyles[(int)TextColorMode.gray]);

            Graphics.DrawGrayTexture(guiRes.rects[47], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[47], S._("卸下"), CommonText.str24middleStyles[(int)TextColorMode.gray]);

            Graphics.DrawGrayTexture(guiRes.rects[48], CommonStyle.buttonStyle.normal.background);
            MyGUI.Label(guiRes.rects[48], S._("血炼"), CommonText.str24middleStyles[(int)TextColorMode.gray]);

            GUI.Label(guiRes.rects[98], S._("无"), CommonText.str22middleStyles[(int)TextColorMode.lightGray]);
            GUI.Label(guiRes.rects[51], S._("无"), CommonText.str22middleStyles[(int)TextColorMode.lightGray]);

            GUI.Label(guiRes.rects[63], S._("提示：驾驭法宝后才能进行血炼"), CommonText.str20leftStyles[(int)TextColorMode.lightGray]);

            GUI.BeginGroup(guiRes.rects[87]);

            // Rows use rects laid out in window coordinates, so the group origin is subtracted to
            // place them inside the list group. Each row then moves down by rects[86].height.
            float y_index = -guiRes.rects[87].y;
            x_index = -guiRes.rects[86].x;
            for(int i = 0;i<6;++i)
            { 
                Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[19], x_index, y_index), guiRes.images[19], 10);
                Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[25],x_index, y_index), guiRes.images[19], 10);
                GUI.Label(OffsetRect(guiRes.rects[57], x_index, y_index), string.Format(S._("{0}阶激活"), i+1), CommonText.str20middleStyles[(int)TextColorMode.gray]);
                GUI.Label(OffsetRect(guiRes.rects[66], x_index, y_index), S._("未激活"), CommonText.str20middleStyles[(int)TextColorMode.lightGray]);
                GUI.DrawTexture(OffsetRect(guiRes.rects[31], x_index, y_index), guiRes.images[31]);
                y_index += guiRes.rects[86].height;
            }
            GUI.EndGroup();
        }
        else
        {
            // The Exists check above guarantees a match here, so weapon is not null.
            MagicWeapon weapon = MagicWeaponManager.magic_weapons.Find((item) => { return item.id == selected_slot.magic_weapon_id; });
            MyGUI.Label(guiRes.rects[65], weapon.name, CommonText.str30middleStyles[5]);
            GUI.Label(guiRes.rects[98], weapon.level.ToString(), CommonText.str22middleStyles[(int)TextColorMode.gray]);
            GUI.Label(guiRes.rects[51], Utils.TimeFormate(weapon.skill_cd), CommonText.str22middleStyles[(int)TextColorMode.gray]);

            // The render target is drawn only once the view has produced one.
            if (main_model_view.RenderTarget)
            {
                GUI.DrawTexture(guiRes.rects[20], main_model_view.RenderTarget);
            }

            // The third argument to Summon is 1 when this weapon is not the summoned one (the
            // summon button) and 0 when it is (the recall button).
            if(MagicWeaponManager.current_summoned_weapon != weapon.id)
            {
                if(MyGUI.Button(guiRes.rects[4],S._("召唤"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]) == true && guiData.isFocus == true)
                {
                    MagicWeaponManager.Summon(true,weapon.id, 1);
                }
            }
            else
            {
                if(MyGUI.Button(guiRes.rects[4],S._("收回"), CommonStyle.buttonStyle,default(Color)) == true && guiData.isFocus == true)
                {
                    MagicWeaponManager.Summon(true,weapon.id, 0);
                }
            }

            GUI.BeginGroup(guiRes.rects[87]);
            // Adding CurrSlidePos scrolls every row together, and rows scrolled outside rects[87]
            // are clipped by the group.
            float y_index = slide.CurrSlidePos - guiRes.rects[87].y;
            x_index = -guiRes.rects[86].x;
            // Cleared each frame, so the list always matches the current lock toggles.
            locked_attis.Clear();
            int total_unlocked_atti_count = 0;
            int max_quality_count = 0;
            int now_max_quality_count = 0;
            // An attribute whose activate_lv_req is above the weapon level is only described as
            // inactive. Activated ones show their value and lock icon and update the counters.
            // total_unlocked_atti_count counts all activated attributes. max_quality_count and
            // now_max_quality_count count unlocked attributes at max quality and one step below
            // it.
            for (int i = 0; i < weapon.attis.Count; ++i)
            {
                MagicWeaponAtti atti = weapon.attis[i];
                Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[19], x_index, y_index), guiRes.images[19], 10);
                Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[25], x_index, y_index), guiRes.images[19], 10);

                if(atti.activate_lv_req > weapon.level)
                {
                    GUI.Label(OffsetRect(guiRes.rects[57], x_index, y_index), string.Format(S._("{0}阶激活"), atti.activate_lv_req), CommonText.str20middleStyles[(int)TextColorMode.gray]);
                    GUI.Label(OffsetRect(guiRes.rects[66], x_index, y_index), S._("未激活"), CommonText.str20middleStyles[(int)TextColorMode.lightGray]);
                }
                else
                {
                    GUI.Label(OffsetRect(guiRes.rects[57], x_index, y_index), string.Format(S._("已激活"), atti.activate_lv_req), CommonText.str20middleStyles[(int)TextColorMode.white]);
                    // atti.type is cast to EnumManager.EnumAttrType so GetAttrString can format
                    // the value for that attribute kind.
                    string descpt = EnumManager.GetAttrString((EnumManager.EnumAttrType)atti.type, atti.value);
                    if(atti.quality == atti.max_quality)
                    {
                        descpt = string.Format(S._("{0}(满)"), descpt);
                    }
                    // The text style is indexed by atti.quality, so quality also picks the colour.
                    GUI.Label(OffsetRect(guiRes.rects[66], x_index, y_index), descpt, CommonText.str20middleStyles[atti.quality]);
                    ++total_unlocked_atti_count;
                    if (atti.locked == true)
                    {
                        GUI.DrawTexture(OffsetRect(guiRes.rects[31], x_index, y_index), guiRes.images[7]);
                        locked_attis.Add(atti.slot_id);
                    }
                    else
                    {
                        GUI.DrawTexture(OffsetRect(guiRes.rects[31], x_index, y_index), guiRes.images[31]);
                        if(atti.quality == atti.max_quality)
                        {
                            ++max_quality_count;
                        }
                        if(atti.quality == atti.max_quality -1)
                        {
                            ++now_max_quality_count;
                        }
                    }
                    // Flips the lock on the attribute object itself. locked_attis and the counters
                    // pick up the change on the next frame.
                    if (GUI.Button(OffsetRect(guiRes.rects[7], x_index, y_index), "", GUIStyle.none))
                    {
                        atti.locked = !atti.locked;
                    }
                }
                y_index += guiRes.rects[86].height;
            }
            // The scroll range is one row height per attribute. For example, 6 attributes with
            // 60-pixel rows give 360.
            slide.MaxLength = guiRes.rects[86].height * weapon.attis.Count;
            slide.DrawSlideBar(guiRes.rects[87], 10.0f);

            GUI.EndGroup();

            // The cost row is chosen by how many attributes are locked. If no row matches, or
            // every activated attribute is locked (for example 3 activated and 3 locked), the
            // invalid-count message and a grayed button are shown instead.
            BaptizeReq req = MagicWeaponManager.baptize_requires.Find((item) => { return item.lock_num == locked_attis.Count; });
            if (req != null && locked_attis.Count < total_unlocked_atti_count)
            {
                GUI.DrawTexture(guiRes.rects[45], CommonTexture2.PropsColorBGSquare[(int)(req.prop_quality)]);
                GUI.DrawTexture(guiRes.rects[45], req.icon);
                if (GUI.Button(guiRes.rects[45], "", CommonStyle.rectEmptyButtonStyle) && guiData.isFocus == true)
                {
                    Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, req.prop_id, -1, null, new EnumMenu[] { EnumMenu.PropsDrop });
                }
                int prop_now_count = Control.packageManager.GetPropsMoneyCountByID(req.prop_id, 1);
                // Picks the style index for the owned/required label: 1 when enough props are
                // owned, 7 when fewer than req.prop_count.
                int bUse = 1;
                if (prop_now_count < req.prop_count)
                {
                    bUse = 7;
                }
                if (MyGUI.Button(guiRes.rects[48], S._("血炼"), CommonStyle.buttonStyle36, default(Color)) == true && guiData.isFocus == true)
                {
                    // Asks for confirmation before a baptize that would re-roll a max-quality
                    // attribute, then before one that would re-roll an attribute one step below
                    // max. Otherwise the request is sent at once. Locked attributes are left out
                    // of both counts.
                    if(max_quality_count>0)
                    {
                        // ToArray gives the question a separate array, so clearing locked_attis on
                        // later frames does not change the pending request.
                        Control.guiManager.OpenGUI(new QuestionGUI(string.Format(S._("有{0}条已满属性将被血炼，是否继续？"), max_quality_count), new AskBaptizeEvent(weapon.id, locked_attis.ToArray(), req.prop_count)));
                    }
                    else if (now_max_quality_count > 0)
                    {
                        Control.guiManager.OpenGUI(new QuestionGUI(string.Format(S._("有高品质属性将被血炼，是否继续？"), max_quality_count), new AskBaptizeEvent(weapon.id, locked_attis.ToArray(), req.prop_count)));
                    }
                    else
                    {
                        MagicWeaponManager.Baptize(true, weapon.id, locked_attis.ToArray());
                    }
                }
                GUI.Label(guiRes.rects[80], string.Format("{0}/{1}", prop_now_count, req.prop_count), CommonText.str18middleStyles[bUse]);
            }
            else
            {
                GUI.Label(guiRes.rects[80], S._("无效的锁定数量"), CommonText.str18leftStyles[(int)TextColorMode.gray]);

                Graphics.DrawGrayTexture(guiRes.rects[48], CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(guiRes.rects[48], S._("血炼"), CommonText.str24middleStyles[(int)TextColorMode.gray]);
            }

            // Sends Equip with 0 and the selected slot's id to take the weapon out of that slot.
            if (MyGUI.Button(guiRes.rects[47], S._("卸下"), CommonStyle.buttonStyle ,default(Color)) == true && guiData.isFocus == true)
            {
                MagicWeaponManager.Equip(true, (byte)0, selected_slot.slot_id, weapon.id);
            }
            GUI.Label(guiRes.rects[63], weapon.desc, CommonText.str18leftStyles[(int)TextColorMode.gray]);
        }

        if (equiped_weapon_count > 0)
        {
            GUI.DrawTexture(guiRes.rects[49], guiRes.images[49]);
            if (GUI.Button(guiRes.rects[49], "", GUIStyle.none) && guiData.isFocus == true)
            {
                Control.guiManager.OpenGUI(new MagicWeaponAttisGUI());
            }
        }

        // Opens the help text built in Init.
        if (GUI.Button(guiRes.rects[3], "", CommonStyle.buttonStyle61))
        {
            Control.guiManager.OpenGUI(new ExplainGUI(strExplain, S._("说明")));
        }
    }

    /// <summary>
    /// Labels for fragments, indexed by fragment position j in DrawFeed, so it covers weapons with
    /// up to eight pieces.
    /// </summary>
    string[] eight_pieces_slot = new string[] { S._("乾"), S._("巽"), S._("坎"), S._("艮"), S._("坤"), S._("震"), S._("离"), S._("兑") };
    /// <summary>
    /// Number-pad callback for feeding one fragment. The pad is bounded by CalculationMin and
    /// CalculationMax, and ProcessOK sends the entered count for this weapon and fragment slot.
    /// </summary>
    class FeedAskEvent : INumPadEvent
    {
        int max;
        byte slot_id;
        int min = 1;
        int weapon_id = -1;

        public FeedAskEvent(int weapon_id, byte slot_id, int min, int max)
        {
            this.weapon_id = weapon_id;
            this.slot_id = slot_id;
            this.min = min;
            this.max = max;
        }

        public int CalculationMax()
        {
            return max;
        }

        public int CalculationMin()
        {
            return min;
        }

        public void ProcessOK(int inputNum)
        {
            // inputNum is the amount chosen on the pad, which DrawFeed bounds between 1 and the
            // number of that fragment the player owns.
            MagicWeaponManager.Feed(true, weapon_id, slot_id, inputNum);
        }

        public void ProcessCancel()
        {

        }
    }
    /// <summary>
    /// Draws one row per weapon in magic_weapons: a model preview, a grid of fragments with
    /// progress, the level and requirement text, an equip/unequip button, and a feed-all or
    /// get-fragments button.
    /// </summary>
    private void DrawFeed()
    {
        GUIResource guiResource = feedGuiRes;
        Graphics.DrawTextureWithPixBorder(guiResource.rects[6], guiResource.images[6], 20);
        Graphics.DrawTextureWithPixBorder(guiResource.rects[15], guiResource.images[15], 20);
        GUI.BeginGroup(guiResource.rects[1]);
        float y_index = feed_slide.CurrSlidePos - guiResource.rects[1].y;
        float x_index = -guiResource.rects[1].x;
        // The scroll range is one row height per weapon.
        feed_slide.MaxLength = MagicWeaponManager.magic_weapons.Count * guiResource.rects[2].height;
        for (int i = 0; i < MagicWeaponManager.magic_weapons.Count; ++i)
        {
            MagicWeapon weapon = MagicWeaponManager.magic_weapons[i];
            GUI.DrawTexture(OffsetRect(guiResource.rects[3], x_index, y_index), guiResource.images[3]);
            GUI.DrawTexture(OffsetRect(guiResource.rects[26], x_index, y_index), guiResource.images[26]);
            
            // The preview is created lazily and cached in model_views, so each weapon's model is
            // requested only once while the window is open.
            ModelView view = null;
            if (!model_views.ContainsKey(weapon))
            {
                view = new ModelView(guiResource.rects[5], null, -1.2f, ViewMode.RenderBufferMode, 1.6f, 512, 512, 0.0f);
                AssetManager.Instance.LoadAsset(new ModelLoadReq(weapon, view), Resource.S_DIR + "ef/sk/");
                model_views.Add(weapon, view);
            }
            else
            {
                view = model_views[weapon];
            }
            GUI.DrawTexture(OffsetRect(guiResource.rects[5], x_index, y_index), view.RenderTarget);

            // can_all_feed becomes true when any owned fragment that still accepts feeding has a
            // level at or below the weapon level. weap_ok stays true only when every fragment
            // reports max_need of -1.
            bool can_all_feed = false;
            bool weap_ok = true;
            for (int j = 0; j < weapon.pieces.Count; ++j)
            {
                MagicWeaponPiece piece = weapon.pieces[j];
                int num = Control.packageManager.GetPropsMoneyCountByID(piece.prop_id, 1);
                // Fragments form a grid of four columns. Column j % 4, row j / 4, so for example j
                // = 5 sits in column 1 of row 1.
                float tmpx = x_index + j % 4 * guiResource.rects[4].width;
                float tmpy = y_index + j / 4 * guiResource.rects[4].height;
                if (num > 0)
                {
                    // The background colour index is piece.level while upgrade_lv_req is negative,
                    // and piece.level + 1 otherwise, capped at the last entry. For example, level
                    // 2 on an upgradable weapon uses index 3.
                    GUI.DrawTexture(OffsetRect(guiResource.rects[36], tmpx, tmpy), CommonTexture2.PropsColorBGSquare[Mathf.Min(weapon.upgrade_lv_req < 0 ? piece.level : piece.level + 1, CommonTexture2.PropsColorBGSquare.Length - 1)]);
                    GUI.DrawTexture(OffsetRect(guiResource.rects[36], tmpx, tmpy), piece.icon);
                    // Only fragments with max_need above zero show a count badge and open the
                    // number pad. The pad prompt shows max_need - fed_count, for example 10 - 4 =
                    // 6 still needed.
                    if (piece.max_need > 0)
                    {
                        GUI.DrawTexture(OffsetRect(guiResource.rects[163],tmpx,tmpy), guiResource.images[163]);
                        MyGUI.Label(OffsetRect(guiResource.rects[163], tmpx, tmpy), num.ToString(), CommonText.str14middleStyles[0]);

                        if (piece.level <= weapon.level)
                        {
                            can_all_feed = true;
                        }

                        // Like every button inside this scrolling list, this one also requires
                        // feed_slide.IsClick.
                        if (GUI.Button(OffsetRect(guiResource.rects[36], tmpx, tmpy), "", CommonStyle.rectEmptyButtonStyle) && guiData.isFocus == true && feed_slide.IsClick ==true)
                        {
                            Control.guiManager.OpenGUI(new NumberPadGUI(new FeedAskEvent(weapon.id, piece.slot, 1, num), string.Format(S._("输入吞噬数量(升阶需要{0}个)"), piece.max_need - piece.fed_count)));
                        }
                    }
                    
                }
                else
                {
                    // A fragment with none in the package is drawn gray. Clicking it opens the
                    // prop view with its drop menu.
                    GUI.DrawTexture(OffsetRect(guiResource.rects[36], tmpx, tmpy), CommonTexture2.PropsColorBGSquare[Mathf.Min(weapon.upgrade_lv_req < 0? piece.level:piece.level + 1, CommonTexture2.PropsColorBGSquare.Length - 1)]);
                    Graphics.DrawGrayTexture(OffsetRect(guiResource.rects[36], tmpx, tmpy), piece.icon);
                    if (GUI.Button(OffsetRect(guiResource.rects[36], tmpx, tmpy), "", CommonStyle.rectEmptyButtonStyle) && guiData.isFocus == true && feed_slide.IsClick ==true)
                    {
                        Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, piece.prop_id, -1, null, new EnumMenu[] { EnumMenu.PropsDrop });
                    }
                }
                Graphics.DrawTextureWithPixBorder(OffsetRect(guiResource.rects[56], tmpx, tmpy), guiResource.images[56], 10);
                // max_need of -1 marks a fragment at full tier, shown with a full bar. Otherwise
                // the bar width is scaled by updata_percent. A 100-pixel bar at 0.35 is drawn 35
                // wide and labelled with the P0 percent format.
                if (weapon.pieces[j].max_need == -1)
                {
                    GUI.DrawTexture(OffsetRect(guiResource.rects[78], tmpx, tmpy), guiResource.images[78]);
                    MyGUI.Label(OffsetRect(guiResource.rects[151],tmpx,tmpy),string.Format(S._("{0}[已达阶满]"), eight_pieces_slot[j]), CommonText.str14middleStyles[(int)TextColorMode.green]);
                }
                else
                {
                    Rect PercentRect = new Rect(guiResource.rects[78]);
                    PercentRect.width *= weapon.pieces[j].updata_percent;
                    GUI.DrawTexture(OffsetRect(PercentRect, tmpx, tmpy), guiResource.images[78]);
                    weap_ok = false;
                    MyGUI.Label(OffsetRect(guiResource.rects[151],tmpx,tmpy),string.Format(S._("{0}-{1}阶{2}"), eight_pieces_slot[j], weapon.pieces[j].level, weapon.pieces[j].updata_percent.ToString("P0")), CommonText.str14middleStyles[(int)TextColorMode.white]);
                }
            }
            GUI.Label(OffsetRect(guiResource.rects[145], x_index, y_index), weapon.name, CommonText.str22middleStyles[5]);
            GUI.Label(OffsetRect(guiResource.rects[146], x_index, y_index), weapon.desc, CommonText.str18upperleftStyles[(int)TextColorMode.lightGray]);
            // An activated weapon shows its level and its next upgrade requirement. A negative
            // upgrade_lv_req means there is no further tier, and a requirement above the player's
            // level is wrapped in a colour tag.
            if (weapon.activated)
            {
                if (weapon.upgrade_lv_req < 0)
                {
                    GUI.Label(OffsetRect(guiResource.rects[159], x_index, y_index), string.Format(S._("法宝品阶:{0}\n\n已达最高阶"), weapon.level), CommonText.str20leftStyles[(int)TextColorMode.gray]);
                }
                else
                {
                    if (weapon.upgrade_lv_req <= PlayerManager.player.iLevel)
                    {
                        GUI.Label(OffsetRect(guiResource.rects[159], x_index, y_index), string.Format(S._("法宝品阶:{0}\n\n升阶需求:{1}级"), weapon.level, weapon.upgrade_lv_req), CommonText.str20leftStyles[(int)TextColorMode.gray]);
                    }
                    else
                    {
                        GUI.Label(OffsetRect(guiResource.rects[159], x_index, y_index), string.Format(S._("法宝品阶:{0}\n\n升阶需求:<color={1}>{2}级</color>"), weapon.level, CommonText.strTextColors[7], weapon.upgrade_lv_req), CommonText.str20leftStyles[(int)TextColorMode.gray]);
                    }
                }

                // If the weapon already sits in a slot, the button unequips it. Otherwise it is
                // equipped into the first unlocked slot whose id is exactly -1. With no such slot,
                // MagicWeaponSwitchGUI is opened to choose a slot to replace.
                MagicWeaponSlot slot = MagicWeaponManager.magic_weapon_slots.Find((item) => { return item.magic_weapon_id == weapon.id; });
                if (slot == null)
                {
                    if (MyGUI.Button(OffsetRect(guiResource.rects[27], x_index, y_index), S._("驾驭"), CommonStyle.buttonStyle, default(Color)) == true && guiData.isFocus == true && feed_slide.IsClick == true)
                    {
                        MagicWeaponSlot idle = MagicWeaponManager.magic_weapon_slots.Find((item) => { return item.lock_flag == (byte)0 && item.magic_weapon_id == -1; });
                        if (idle != null)
                        {
                            MagicWeaponManager.Equip(true, (byte)1, idle.slot_id, weapon.id);
                        }
                        else
                        {
                            Control.guiManager.OpenGUI(new MagicWeaponSwitchGUI(weapon));
                        }
                    }
                }
                else
                {
                    if (MyGUI.Button(OffsetRect(guiResource.rects[27], x_index, y_index), S._("卸下"), CommonStyle.buttonStyle36, default(Color)) == true && guiData.isFocus == true && feed_slide.IsClick == true)
                    {
                        MagicWeaponManager.Equip(true, (byte)0, slot.slot_id, slot.magic_weapon_id);
                    }
                }
            }
            else
            {
                // A weapon that isn't activated shows the activation requirement and a grayed
                // button instead of equip controls.
                if (weapon.upgrade_lv_req <= PlayerManager.player.iLevel)
                {
                    GUI.Label(OffsetRect(guiResource.rects[159], x_index, y_index), string.Format(S._("全部残片达到1阶方可激活法宝\n\n升阶需求:{0}级"), weapon.upgrade_lv_req), CommonText.str20leftStyles[2]);
                }
                else
                {
                    GUI.Label(OffsetRect(guiResource.rects[159], x_index, y_index), string.Format(S._("全部残片达到1阶方可激活法宝\n\n升阶需求:<color={0}>{1}级</color>"), CommonText.strTextColors[7],weapon.upgrade_lv_req), CommonText.str20leftStyles[2]);
                }
                Graphics.DrawGrayTexture(OffsetRect(guiResource.rects[27], x_index, y_index), CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(OffsetRect(guiResource.rects[27], x_index, y_index), S._("未激活"), CommonText.str24middleStyles[(int)TextColorMode.gray]);
            }
            // If every fragment is at full tier, a grayed button is shown. If not, the button
            // offers feed-all when some fragment can be fed, and otherwise opens BaGuaFuBenGUI to
            // get fragments.
            if(weap_ok)
            {
                Graphics.DrawGrayTexture(OffsetRect(guiResource.rects[51], x_index, y_index), CommonStyle.buttonStyle.normal.background);
                MyGUI.Label(OffsetRect(guiResource.rects[51], x_index, y_index), S._("已达满阶"), CommonText.str24middleStyles[(int)TextColorMode.gray]);
            }
            else
            {
                if (can_all_feed == true)
                {
                    if (MyGUI.Button(OffsetRect(guiResource.rects[51], x_index, y_index), S._("全部吞噬"), CommonStyle.buttonStyle, default(Color)) == true && feed_slide.IsClick == true)
                    {
                        Control.guiManager.OpenGUI(new QuestionGUI(S._("您确定吞噬掉全部残片?\n(达到最高阶时将不会继续吞噬)"), new AskFeedAllEvent(weapon.id)));
                    }
                }
                else
                {
                    if (MyGUI.Button(OffsetRect(guiResource.rects[51], x_index, y_index), S._("获取碎片"), CommonStyle.buttonStyle36, default(Color)) == true && feed_slide.IsClick == true)
                    {
                        Control.guiManager.OpenGUI(new BaGuaFuBenGUI());
                    }
                }
            }
            // Moves down one row, matching the rects[2].height used for MaxLength.
            y_index += guiResource.rects[2].height;
        }
        feed_slide.DrawSlideBar(guiResource.rects[1], 10.0f);
        GUI.EndGroup();
        GUI.Label(guiResource.rects[166],strFeedTips,CommonText.str20leftStyles[(int)TextColorMode.lightGray]);
    }

    /// <summary>
    /// Confirmation callback for feed-all. OK sends Feed with slot 255 and count 0, the request the
    /// feed-all button issues, and either answer closes the question window.
    /// </summary>
    class AskFeedAllEvent : IGUIEvent
    {
        int weapon_id = -1;
        public AskFeedAllEvent(int weapon_id)
        {
            this.weapon_id = weapon_id;
        }

        public void ProcessOK()
        {
            MagicWeaponManager.Feed(true, weapon_id, 255, 0);
            Control.guiManager.CloseGUI();
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI();
        }

    }
    /// <summary>
    /// Confirmation callback for a baptize that would re-roll high-quality attributes. It keeps the
    /// weapon id and the locked slot ids captured when the question opened.
    /// </summary>
    class AskBaptizeEvent : IGUIEvent
    {
        byte[] locked_attis;
        int weapon_id = -1;

        int use_prop_count = 0;

        public AskBaptizeEvent(int weapon_id, byte[] locked_attis, int use_prop_count)
        {
            this.weapon_id = weapon_id;
            this.locked_attis = locked_attis;
            this.use_prop_count = use_prop_count;
        }

        public void ProcessOK()
        {
            // Sends the ids stored at construction, not the current locked_attis, so toggles made
            // while the question is open don't change this request.
            MagicWeaponManager.Baptize(true, weapon_id, locked_attis);
            Control.guiManager.CloseGUI();
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI();
        }
    }

    /// <summary>
    /// Draws the boss manual list with each manual's skills, the detail panel for selected_skill
    /// with its learn/upgrade cost, and the currently equipped skill with an equip/unequip button.
    /// </summary>
    private void DrawSkill()
    {
        // When nothing is selected, it picks the equipped skill if SkillPool has it, otherwise the
        // first skill of the first manual. The null and empty checks leave the selection empty
        // when no manual has a skill.
        if(!selected_skill)
        {
            if(MagicWeaponManager.EquipSkillID > 0 && MagicWeaponManager.SkillPool.ContainsKey(MagicWeaponManager.EquipSkillID))
            {
                selected_skill = MagicWeaponManager.SkillPool[MagicWeaponManager.EquipSkillID];
            }
            else if(MagicWeaponManager.MonsterManuals != null && MagicWeaponManager.MonsterManuals.Count >0 && MagicWeaponManager.MonsterManuals[0] != null
                && MagicWeaponManager.MonsterManuals[0].skills != null && MagicWeaponManager.MonsterManuals[0].skills.Count >0 && MagicWeaponManager.MonsterManuals[0].skills[0] != null)
            {
                selected_skill = MagicWeaponManager.MonsterManuals[0].skills[0];
            }
        }

        GUIResource guiResource = skillGuiRes;
        Graphics.DrawTextureWithPixBorder(guiResource.rects[6], guiResource.images[6], 20);
        Graphics.DrawTextureWithPixBorder(guiResource.rects[15], guiResource.images[15], 20);
        GUI.Label(guiResource.rects[166], strSkillTips, CommonText.str20upperleftStyles[(int)TextColorMode.gray]);

        GUI.DrawTexture(guiResource.rects[26], guiResource.images[26]);


        GUI.Label(guiResource.rects[145], S._("技能图鉴"), CommonText.str22middleStyles[5]);
        GUI.DrawTexture(guiResource.rects[3], guiResource.images[3]);

        // Subtracting the group origin places window-coordinate rects inside the list group, and
        // adding CurrSlidePos scrolls them.
        float x_index = -guiResource.rects[4].x;
        float y_index = -guiResource.rects[4].y + monster_slide.CurrSlidePos;
        GUI.BeginGroup(guiResource.rects[4]);
        for(int i = 0;i <MagicWeaponManager.MonsterManuals.Count; ++i)
        {
            GUI.DrawTexture(OffsetRect(guiResource.rects[5], x_index, y_index), guiResource.images[5]);
            GUI.DrawTexture(OffsetRect(guiResource.rects[9], x_index, y_index), guiResource.images[9]);
            // A manual whose req_level is above the player's level is drawn gray with a lock
            // overlay, but its skills can still be selected.
            if(MagicWeaponManager.MonsterManuals[i].req_level > PlayerManager.player.iLevel)
            {
                Graphics.DrawGrayTexture(OffsetRect(guiResource.rects[8], x_index, y_index), MagicWeaponManager.MonsterManuals[i].Icon);
                GUI.DrawTexture(OffsetRect(guiResource.rects[29], x_index, y_index), guiResource.images[29]);
            }
            else
            {
                GUI.DrawTexture(OffsetRect(guiResource.rects[8], x_index, y_index), MagicWeaponManager.MonsterManuals[i].Icon);
            }
            // If the clicked manual has skills and selected_skill is not one of them, the manual's
            // first skill is selected first. The handler then shows drop info for that skill's
            // upgrade prop.
            if(MyGUI.Button(OffsetRect(guiResource.rects[47], x_index, y_index), S._("获取精魄"), extra_style, CommonText.outLineColors[1]) == true)
            {
                if (MagicWeaponManager.MonsterManuals[i].skills.Count > 0 && !MagicWeaponManager.MonsterManuals[i].skills.Contains(selected_skill))
                {
                    selected_skill = MagicWeaponManager.MonsterManuals[i].skills[0];
                }
                GUIEvent((int)GUIComponentID.MAGIC_WEAPON_SHOW_MONSTER_BTN);
            }
            GUI.Label(OffsetRect(guiResource.rects[10], x_index, y_index), MagicWeaponManager.MonsterManuals[i].name, CommonText.str20middleStyles[5]);

            for(int j = 0;j<MagicWeaponManager.MonsterManuals[i].skills.Count;++j)
            {
                MagicWeaponSkill skill = MagicWeaponManager.MonsterManuals[i].skills[j];
                // A manual's skills sit side by side, each rects[14].width further right.
                float tmpx = x_index + j * guiResource.rects[14].width;
                GUI.DrawTexture(OffsetRect(guiResource.rects[11], tmpx , y_index), guiResource.images[9]);
                // A level below 1 means the skill has not been learned yet, so its icon is gray.
                if(skill.level <1)
                {
                    Graphics.DrawGrayTexture(OffsetRect(guiResource.rects[12], tmpx, y_index), skill.Icon);
                    GUI.DrawTexture(OffsetRect(guiResource.rects[45], tmpx, y_index), guiResource.images[45]);
                    GUI.Label(OffsetRect(guiResource.rects[151], tmpx, y_index), S._("未领悟"), CommonText.str14middleStyles[(int)TextColorMode.red]);
                }
                else
                {
                    GUI.DrawTexture(OffsetRect(guiResource.rects[12], tmpx, y_index), skill.Icon);
                    GUI.DrawTexture(OffsetRect(guiResource.rects[45], tmpx, y_index), guiResource.images[45]);
                    MyGUI.Label(OffsetRect(guiResource.rects[151], tmpx, y_index), string.Format("Lv.{0}",skill.level), CommonText.str14middleStyles[5]);
                }
                if(GUI.Button(OffsetRect(guiResource.rects[45], tmpx, y_index), "", CommonStyle.circleEmptyButtonStyle))
                {
                    selected_skill = skill;
                }
                if(selected_skill == skill)
                {
                    GUI.DrawTexture(OffsetRect(guiResource.rects[13], tmpx, y_index), guiResource.images[13]);
                }

                // The upgrade badge appears only when both the level requirement and the prop
                // count are met.
                if(PlayerManager.player.iLevel >= skill.upgrade_req_level && Control.packageManager.GetPropsMoneyCountByID(skill.upgrade_prop_id,1) >= skill.upgrade_prop_count)
                {
                    GUI.DrawTexture(OffsetRect(guiResource.rects[16], tmpx, y_index), guiResource.images[16]);
                }
            }
            y_index += guiResource.rects[7].height;
        }
        // The scroll range is one row height per manual.
        monster_slide.MaxLength = MagicWeaponManager.MonsterManuals.Count * guiResource.rects[7].height;
        monster_slide.DrawSlideBar(guiResource.rects[4], 10.0f);
        GUI.EndGroup();
        GUI.DrawTexture(guiResource.rects[1], guiResource.images[26]);
        GUI.DrawTexture(guiResource.rects[17], guiResource.images[5]);
        GUI.Label(guiResource.rects[18], S._("当前效果:"), CommonText.str20leftStyles[(int)TextColorMode.white]);
        GUI.Label(guiResource.rects[19], S._("下一级效果:"), CommonText.str20leftStyles[(int)TextColorMode.white]);
        GUI.Label(guiResource.rects[22], S._("升级需求:"), CommonText.str20leftStyles[(int)TextColorMode.white]);
        GUI.Label(guiResource.rects[23], S._("拥有精魄:"), CommonText.str20leftStyles[(int)TextColorMode.white]);
        // The panel is drawn only with a selection. Level 0 labels the button as learn, otherwise
        // as upgrade, and a level requirement the player does not meet is shown in red.
        if(selected_skill)
        {
            btn_content = S._("升级");
            if(selected_skill.level == 0)
            {
                btn_content = S._("领悟");
                GUI.Label(guiResource.rects[2], string.Format(S._("{0}(未领悟)"), selected_skill.name,selected_skill.level), CommonText.str22middleStyles[5]);
            }
            else
            {
                GUI.Label(guiResource.rects[2], string.Format("{0}(Lv.{1})", selected_skill.name, selected_skill.level), CommonText.str22middleStyles[5]);
            }
            GUI.Label(guiResource.rects[20], selected_skill.current_desc, CommonText.str18upperleftStyles[(int)TextColorMode.white]);
            GUI.Label(guiResource.rects[21], selected_skill.next_desc, CommonText.str18upperleftStyles[(int)TextColorMode.white]);
            if(PlayerManager.player.iLevel < selected_skill.upgrade_req_level)
            {
                GUI.Label(guiResource.rects[24], string.Format(S._("角色达到{0}级"), selected_skill.upgrade_req_level), CommonText.str20leftStyles[(int)TextColorMode.red]);
            }
            else
            {
                GUI.Label(guiResource.rects[24], string.Format(S._("角色达到{0}级"), selected_skill.upgrade_req_level), CommonText.str20leftStyles[(int)TextColorMode.orange]);
            }

            GUI.DrawTexture(guiResource.rects[36], guiResource.images[36]);
            GUI.DrawTexture(guiResource.rects[25], selected_skill.PropIcon);
            int skill_prop_count = Control.packageManager.GetPropsMoneyCountByID(selected_skill.upgrade_prop_id,1);
            // The owned count turns red when it is below upgrade_prop_count. The required count is
            // drawn next to it.
            if(skill_prop_count < selected_skill.upgrade_prop_count)
            {
                GUI.Label(guiResource.rects[27], skill_prop_count.ToString(), CommonText.str20leftStyles[(int)TextColorMode.red]);
            }
            else
            {
                GUI.Label(guiResource.rects[27], skill_prop_count.ToString(), CommonText.str20leftStyles[(int)TextColorMode.orange]);
            }

            // Opens the prop view for the upgrade prop.
            if(GUI.Button(guiResource.rects[36], "", CommonStyle.rectEmptyButtonStyle))
            {
                 Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps,true,-1,selected_skill.upgrade_prop_id, -1);
            }

            GUI.DrawTexture(guiResource.rects[30], guiResource.images[30]);
            GUI.Label(guiResource.rects[28], selected_skill.upgrade_prop_count.ToString(), CommonText.str20rightStyles[(int)TextColorMode.orange]);
            
            if(MyGUI.Button(guiResource.rects[43],btn_content, CommonStyle.buttonStyle, default(Color)) == true)
            {
                GUIEvent((int)GUIComponentID.MAGIC_WEAPON_SKILL_UPGRADE_BTN);
            }
        }

        GUI.DrawTexture(guiResource.rects[31], guiResource.images[5]);
        GUI.DrawTexture(guiResource.rects[32], guiResource.images[26]);
        GUI.Label(guiResource.rects[33], S._("当前携带技能"), CommonText.str22middleStyles[5]);
        GUI.DrawTexture(guiResource.rects[34], guiResource.images[9]);
        GUI.Label(guiResource.rects[37], S._("等级:"), CommonText.str20leftStyles[(int)TextColorMode.white]);
        GUI.Label(guiResource.rects[39], S._("冷却时长:"), CommonText.str20leftStyles[(int)TextColorMode.white]);
        
        // The equipped skill's icon, level and cooldown are shown only when EquipSkillID is found
        // in SkillPool.
        if(MagicWeaponManager.SkillPool.ContainsKey(MagicWeaponManager.EquipSkillID))
        {
            MagicWeaponSkill skill = MagicWeaponManager.SkillPool[MagicWeaponManager.EquipSkillID];
            GUI.DrawTexture(guiResource.rects[35], skill.Icon);
            GUI.Label(guiResource.rects[38], skill.level.ToString(), CommonText.str20leftStyles[(int)TextColorMode.orange]);
            GUI.Label(guiResource.rects[40], Utils.TimeFormate(MagicWeaponManager.SkillCD), CommonText.str20leftStyles[(int)TextColorMode.red]);
        }
        // If the selected skill is the equipped one, the button unequips it. In every other case,
        // including no selection, the button offers to equip.
        if(selected_skill && MagicWeaponManager.EquipSkillID == selected_skill.id)
        {
            if(MyGUI.Button(guiResource.rects[41],S._("卸下"), CommonStyle.buttonStyle35, CommonText.outLineColors[2]) == true)
            {
                GUIEvent((int)GUIComponentID.MAGIC_WEAPON_SKILL_UNEQUIP_BTN);
            }
        }
        else
        {
            if(MyGUI.Button(guiResource.rects[41],S._("装备"), CommonStyle.buttonStyle, default(Color)) == true)
            {
                GUIEvent((int)GUIComponentID.MAGIC_WEAPON_SKILL_EQUIP_BTN);
            }
        }
    }

    /// <summary>
    /// Rect is a struct, so src is a copy and the caller's rect stays unchanged. For example,
    /// (10,20) with offset (5,-3) returns (15,17).
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }
    //GUI控件被点击后区分是哪个控件的函数
    public int CurrentClickButton()
    {
        return (int)GUIComponentID.UNKNOW;
    }

    //绘画悬浮提示框
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    //获取GUI的基础数据对象
    public GuiData GetGUIData()
    {
        return guiData;
    }

    //所有本GUI上的按钮点击调用的函数
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (guiData.isFocus == false)
        {
            return;
        }
        switch (eventType)
        {
            case (int)GUIComponentID.MAGIC_WEAPON_RETURN_MENU_BUTTON:
                Control.guiManager.CloseGUI(this);
                break;
            case (int)GUIComponentID.MAGIC_WEAPON_SHOW_MONSTER_BTN:
                // Drop info opens only when a skill is selected and it has a positive
                // upgrade_prop_id.
                if (selected_skill != null && selected_skill.upgrade_prop_id > 0)
                {
                    Control.guiManager.OpenGUI(new PropsDropInfoGUI(selected_skill.upgrade_prop_id));
                }
                break;
            case (int)GUIComponentID.MAGIC_WEAPON_SKILL_EQUIP_BTN:

                if (selected_skill != null)
                {
                    // Equipping is refused, with a two-second red tip, while no weapon is
                    // activated.
                    if(MagicWeaponManager.activited_weapon_count < 1)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, S._("您当前尚未激活任何法宝,无法装备技能"), Color.red));
                    }
                    else
                    {
                        MagicWeaponManager.EquipSkill(true, selected_skill.id);
                    }
                }
                break;
            case (int)GUIComponentID.MAGIC_WEAPON_SKILL_UNEQUIP_BTN:

                // The unequip button sends skill id -1.
                MagicWeaponManager.EquipSkill(true, -1);
                break;
            case (int)GUIComponentID.MAGIC_WEAPON_SKILL_UPGRADE_BTN:
                if (MagicWeaponManager.activited_weapon_count < 1)
                {
                    // btn_content makes the tip say learn or upgrade to match the button the
                    // player pressed.
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, string.Format(S._("您当前尚未激活任何法宝,无法{0}技能"), btn_content), Color.red));
                }
                else
                {
                    // This event comes from the upgrade button, which is drawn only while
                    // selected_skill is set, so selected_skill is not null here.
                    MagicWeaponManager.UpgradeMagicWeaponSkill(true, selected_skill.id);
                }
                break;
        }
    }

    //把一个GUI的所有按钮禁止活激活使用，暗示这是否响应全局数据的变化
    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
        slide.Enable = ok;
        feed_slide.Enable = ok;
    }

    /// <summary>
    /// Re-applies the level-based child visibility to a weapon's Feed-tab model, and to the main
    /// preview when selected_slot holds that weapon. The main preview is updated only when the
    /// Feed-tab model exists, because of the early return.
    /// </summary>
    public void UpdateWeaponModelLevel(MagicWeapon weapon)
    {
        // Only weapons whose view on the fragments tab already holds a model are updated here;
        // others get the right level when their model finishes loading.
        if (!model_views.ContainsKey(weapon) || model_views[weapon].Model() == null)
        {
            return;
        }
        ModelView view = model_views[weapon];
        GameObject model = view.Model();
        // Hides every direct child, then shows each descendant named "level" down to "0", then
        // shows only the highest "_N" found. For example, level 2 shows "2", "1" and "0", plus the
        // first of "_2", "_1", "_0" that exists. Levels below 1 are treated as 10.
        for (int i = 0; i < model.transform.childCount; ++i)
        {
            model.transform.GetChild(i).gameObject.SetActive(false);
        }
        short level = weapon.level;
        if (weapon.level < 1)
        {
            level = 10;
        }
        for (int i = level; i > -1; i--)
        {
            GameObject new_weapon_model = Utils.FindGameObjectInChilds(model, i.ToString());
            if (new_weapon_model)
            {
                new_weapon_model.SetActive(true);
            }
        }
        for (int i = level; i > -1; i--)
        {
            GameObject new_weapon_model = Utils.FindGameObjectInChilds(model, "_" + i.ToString());
            if (new_weapon_model)
            {
                new_weapon_model.SetActive(true);
                break;
            }
        }
        // Same visibility pass on the main preview, applied only when the weapon being updated is
        // in the selected slot.
        if (selected_slot != null && selected_slot.magic_weapon_id == weapon.id)
        {
            model = main_model_view.Model();

            for (int i = 0; i < model.transform.childCount; ++i)
            {
                model.transform.GetChild(i).gameObject.SetActive(false);
            }
            level = weapon.level;
            if (weapon.level < 1)
            {
                level = 10;
            }
            for (int i = level; i > -1; i--)
            {
                GameObject new_weapon_model = Utils.FindGameObjectInChilds(model, i.ToString());
                if (new_weapon_model)
                {
                    new_weapon_model.SetActive(true);
                }
            }
            for (int i = level; i > -1; i--)
            {
                GameObject new_weapon_model = Utils.FindGameObjectInChilds(model, "_" + i.ToString());
                if (new_weapon_model)
                {
                    new_weapon_model.SetActive(true);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Asset callback that places a weapon model into a ModelView. The base constructor receives
    /// the weapon's model_file as the asset to load.
    /// </summary>
    class ModelLoadReq : IAssetEvent
    {
        MagicWeapon weapon;
        ModelView view;

        public ModelLoadReq(MagicWeapon weapon,ModelView view)
            : base(weapon.model_file)
        {
            this.view = view;
            this.weapon = weapon;
        }

        /// <summary>
        /// Instantiates the loaded asset, turns off shadow casting and receiving on all renderers,
        /// and applies the same level-based child visibility as UpdateWeaponModelLevel. It then
        /// hands the model to the view and returns true.
        /// </summary>
        public override bool OnAssetLoad(Asset asset)
        {
            GameObject model = UnityEngine.Object.Instantiate(asset.main_asset) as GameObject;
            Renderer[] renderers = model.GetComponentsInChildren<Renderer>();
            for (int k = 0; k < renderers.Length; ++k)
            {
                renderers[k].receiveShadows = false;
                renderers[k].castShadows = false;
            }
            for (int i = 0; i < model.transform.childCount; ++i)
            {
                model.transform.GetChild(i).gameObject.SetActive(false);
            }
            short level = weapon.level;
            if(weapon.level <1)
            {
                level = 10;
            }
            for (int i = level; i > -1; i--)
            {
                GameObject new_weapon_model = Utils.FindGameObjectInChilds(model, i.ToString());
                if (new_weapon_model)
                {
                    new_weapon_model.SetActive(true);
                }
            }
            for (int i = level; i > -1; i--)
            {
                GameObject new_weapon_model = Utils.FindGameObjectInChilds(model, "_" + i.ToString());
                if (new_weapon_model)
                {
                    new_weapon_model.SetActive(true);
                    break;
                }
            }
            // The view now holds the instance. Close and Action later destroy whatever
            // SetModel(null) returns.
            view.SetModel(model);
            return true;
        }

        /// <summary>
        /// A failed load does nothing, so the view keeps no model.
        /// </summary>
        public override void OnAssetLoadFailed(string error)
        {

        }
    }
}
