/*
 * Draws the fight screen's on-screen controls with Unity's immediate-mode GUI: skill slots, the
 * medicine button, the sliding task/team side panel, mount and pet buttons and the chat button.
 * Clicks become numeric codes passed to GUIEvent, or open team menus that report back through
 * OnMenuCallBack. The layout comes from the shared leftRects, leftTextures and rightRects arrays,
 * read at fixed slot indexes. taskShiftH is written by the task and team indicators and read by
 * the tab drawing, so the tabs slide with the panel. OpenModule gates features against the level
 * table in kfs.
 */
using ComponentEngine;
using UnityEngine;
public partial class FightGUI : MonoBehaviour
{
    /// <summary>
    /// Draws one button per entry in attackBtnRects, but only when quickItems is non-null. Slot 5
    /// is never drawn, and slot 6 appears only under the conditions below.
    /// </summary>
    private void DrawSkillButtons(PlayerSkill[] quickItems)
    {
        if (quickItems != null)
        {
            for (int i = 0; i < this.attackBtnRects.Length; i++)
            {
                if (i == 5)
                {
                    continue;
                }
                // Slot 6 checks the BtnFunc.fabao module. When that module is open, the slot needs
                // SceneLimit(UseMagicWweapon) to be true and at least one activated weapon. When
                // it is not open, the slot shows only while the novice guide flag asks for it.
                if (i == 6)
                {
                    if (Control.fightGUI.CheckPlayerOpenModule(BtnFunc.fabao))
                    {
                        if (!Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.UseMagicWweapon) || (MagicWeaponManager.activited_weapon_count < 1))
                        {
                            continue;
                        }
                    }
                    else if (!Control.noviceGuideManager.isNeedShowMagicSkillGuide)
                    {
                        continue;
                    }
                }
                // The button background is drawn for every visible slot, even one with no skill
                // assigned.
                this.attackBtn[i].Draw(this.attackBtnRects[i], string.Empty);
                // quickItems may be shorter than attackBtnRects. The extra slots, and any entry
                // with no real skill or no loaded texture, get only the background and the top
                // frame.
                if (((quickItems.Length > i) && (quickItems[i] != null)) && ((quickItems[i].iRealSkill > 0) && (quickItems[i].texPicture != null)))
                {
                    // State 1 draws the slot as locked: a grayed icon, a lock overlay and the
                    // unlock level. For example, an iUpNeedLevel of 30 is substituted into the
                    // "{0}级解锁" format.
                    if (quickItems[i].iCurrState == 1)
                    {
                        Graphics.DrawGrayTexture(this.attackBtnRects[i], quickItems[i].texPicture);
                        GUI.DrawTexture(this.attackBtnRects[i], this.texSkillUnLock);
                        MyGUI.Label(this.attackBtnRects[i], string.Format(S._("{0}级解锁"), quickItems[i].iUpNeedLevel), CommonText.str16lowerrightStyles[7], 1f, new Color());
                    }
                    else
                    {
                        // Any other state lets skillMarks[i] draw the icon together with its
                        // cooldown display.
                        this.skillMarks[i].Draw(this.attackBtnRects[i], quickItems[i].texPicture, this.secAttackBtnTex);
                    }
                }
                // Slot 6 gets an extra layer. While its cooldown runs, the remaining time is
                // shown. Otherwise an animated frame sheet plays, with the frame number
                // Time.time*40 advancing 40 per second (at 2.5 s it is 100).
                if (i == 6)
                {
                    if (this.skillMarks[i].ColdDown)
                    {
                        // CDRemain is truncated to an int before formatting, so fractional seconds
                        // are dropped.
                        MyGUI.Label(this.attackBtnRects[i], Utils.TimeFormate((int) this.skillMarks[i].CDRemain, false), CommonText.str14middleStyles[0], 1f, new Color());
                    }
                    else
                    {
                        Graphics.DrawFrameTexture(this.attackBtnRects[i], CommonTexture2.frameTex, 8, 8, (int) (Time.time * 40f), Graphics.addtiveTextureMaterial);
                    }
                }
                // Drawn last, so this frame texture sits above the icon, lock and cooldown layers
                // of every slot reached.
                GUI.DrawTexture(this.attackBtnRects[i], this.otherTextures[10]);
            }
        }
    }

    /// <summary>
    /// Draws the medicine button, the stack count of PackageManager.HP_BUFF, and the remaining-use
    /// counter from HP_Permission.
    /// </summary>
    private void DrawMedicineBtn(Rect medicineBtnRect, Rect numRect)
    {
        this.medicineButton.Draw(medicineBtnRect, string.Empty);
        // The icon and count appear only when HP_BUFF exists and its iMaxStack is above zero.
        if ((PackageManager.HP_BUFF != null) && (PackageManager.HP_BUFF.iMaxStack > 0))
        {
            if (PackageManager.HP_BUFF.texIcon != null)
            {
                // While coldHPMarks is cooling down, the icon is drawn through its MarkMaterial so
                // the cooldown mask shows.
                if ((this.coldHPMarks != null) && this.coldHPMarks.ColdDown)
                {
                    UnityEngine.Graphics.DrawTexture(medicineBtnRect, PackageManager.HP_BUFF.texIcon, this.coldHPMarks.MarkMaterial);
                    MyGUI.Label(medicineBtnRect, PackageManager.HP_BUFF.iMaxStack + string.Empty, CommonText.str28middleStyles[0], 1f, new Color());
                }
                else
                {
                    GUI.DrawTexture(medicineBtnRect, PackageManager.HP_BUFF.texIcon);
                    MyGUI.Label(medicineBtnRect, PackageManager.HP_BUFF.iMaxStack + string.Empty, CommonText.str28middleStyles[0], 1f, new Color());
                }
            }
            else
            {
                // When the icon texture is missing, this frame draws no icon. The texture is
                // loaded here and stored on HP_BUFF, so later frames take the drawing branch
                // above.
                PackageManager.HP_BUFF.texIcon = Resource.GetIcon(PackageManager.HP_BUFF.strIcon, 1, 1, false, false);
            }
        }
        // An iLeftCount of -1 hides the counter entirely. A value of 0 is still shown, but with
        // style 7 instead of style 1, which marks it as used up.
        if ((PackageManager.HP_Permission != null) && (PackageManager.HP_Permission.iLeftCount != -1))
        {
            GUI.DrawTexture(numRect, this.leftTextures[1]);
            if (PackageManager.HP_Permission.iLeftCount > 0)
            {
                MyGUI.Label(numRect, PackageManager.HP_Permission.iLeftCount + string.Empty, CommonText.str24middleStyles[1], 1f, new Color());
            }
            else
            {
                MyGUI.Label(numRect, PackageManager.HP_Permission.iLeftCount + string.Empty, CommonText.str24middleStyles[7], 1f, new Color());
            }
        }
    }

    /// <summary>
    /// Every rect here is shifted horizontally by taskShiftH so the tabs follow the side panel as
    /// it slides. The indicator called at the end recomputes that shift, so these tabs use the
    /// value from the previous call.
    /// </summary>
    private void DrawTaskInfoAndTeamBlock()
    {
        GUI.DrawTexture(new Rect(this.leftRects[0x12].x + this.taskShiftH, this.leftRects[0x12].y, this.leftRects[0x12].width, this.leftRects[0x12].height), this.leftTextures[15]);
        // The selected tab is drawn with its "2" style plus the highlight texture
        // leftTextures[0x23]. The tab that is not selected gets the plain style and no highlight.
        if (this.isShowTaskBlock)
        {
            // The click button is issued before the highlight texture, so the highlight is painted
            // over it.
            this.TaskBtnClick(this.taskStyle2);
            GUI.DrawTexture(new Rect(this.leftRects[0x13].x + this.taskShiftH, this.leftRects[0x13].y, this.leftRects[0x13].width, this.leftRects[0x13].height), this.leftTextures[0x23]);
        }
        else
        {
            this.TaskBtnClick(this.taskStyle);
        }
        GUI.DrawTexture(new Rect(this.leftRects[0x15].x + this.taskShiftH, this.leftRects[0x15].y, this.leftRects[0x15].width, this.leftRects[0x15].height), this.leftTextures[0x10]);
        MyGUI.Label(new Rect(this.leftRects[70].x + this.taskShiftH, this.leftRects[70].y, this.leftRects[70].width, this.leftRects[70].height), S._("任务"), CommonText.str22middleStyles[0x13], 1f, new Color());
        if (!this.isShowTaskBlock)
        {
            this.TeamBtnClick(this.teamStyle2);
            GUI.DrawTexture(new Rect(this.leftRects[20].x + this.taskShiftH, this.leftRects[20].y, this.leftRects[20].width, this.leftRects[20].height), this.leftTextures[0x23]);
        }
        else
        {
            this.TeamBtnClick(this.teamStyle);
        }
        GUI.DrawTexture(new Rect(this.leftRects[0x16].x + this.taskShiftH, this.leftRects[0x16].y, this.leftRects[0x16].width, this.leftRects[0x16].height), this.leftTextures[0x11]);
        MyGUI.Label(new Rect(this.leftRects[0x47].x + this.taskShiftH, this.leftRects[0x47].y, this.leftRects[0x47].width, this.leftRects[0x47].height), S._("组队"), CommonText.str22middleStyles[0x13], 1f, new Color());
        GUI.DrawTexture(new Rect(this.leftRects[0x25].x + this.taskShiftH, this.leftRects[0x25].y, this.leftRects[0x25].width, this.leftRects[0x25].height), this.leftTextures[0x18]);
        // An invisible GUIStyle.none button covers the texture at slot 0x25 and sends event 0xc9.
        if (GUI.Button(new Rect(this.leftRects[0x25].x + this.taskShiftH, this.leftRects[0x25].y, this.leftRects[0x25].width, this.leftRects[0x25].height), string.Empty, GUIStyle.none))
        {
            this.GUIEvent(0xc9);
        }
        // rotateAngle_2 also drives taskShiftH, so this icon's rotation and the panel slide stay
        // in step.
        Graphics.DrawRotateTexture(new Rect(this.leftRects[0x26].x + this.taskShiftH, this.leftRects[0x26].y, this.leftRects[0x26].width, this.leftRects[0x26].height), this.rotateAngle_2, this.leftTextures[0x1a]);
        int notifyNum = this.GetNotifyNum(BtnFunc.renwu);
        // The task badge shows counts 1 to 9 as digits and any count of 10 or more as "N". Zero
        // hides it.
        if (notifyNum > 0)
        {
            GUI.DrawTexture(new Rect(this.leftRects[0x34].x + this.taskShiftH, this.leftRects[0x34].y, this.leftRects[0x34].width, this.leftRects[0x34].height), CommonTexture2.notifyBG);
            GUI.Label(new Rect(this.leftRects[0x34].x + this.taskShiftH, this.leftRects[0x34].y, this.leftRects[0x34].width, this.leftRects[0x34].height), (notifyNum <= 9) ? notifyNum.ToString() : "N", CommonText.str16middleStyles[0]);
        }
        // The panel body shown matches the tab chosen by isShowTaskBlock.
        if (this.isShowTaskBlock)
        {
            this.DrawTaskIndicator();
        }
        else
        {
            this.DrawTeamIndicator();
        }
    }

    /// <summary>
    /// Sends event 0xe1 on click, whichever tab is currently selected. The style argument only
    /// changes the look.
    /// </summary>
    private void TeamBtnClick(GUIStyle style)
    {
        if (GUI.Button(new Rect(this.leftRects[20].x + this.taskShiftH, this.leftRects[20].y, this.leftRects[20].width, this.leftRects[20].height), string.Empty, style))
        {
            this.GUIEvent(0xe1);
        }
    }

    /// <summary>
    /// When the task tab is already shown, a click sends 0x1a, but only inside a scene or when the
    /// scene type is EWild. Otherwise the click is ignored. When the team tab is shown, a click
    /// sends 0xe2.
    /// </summary>
    private void TaskBtnClick(GUIStyle style)
    {
        if (GUI.Button(new Rect(this.leftRects[0x13].x + this.taskShiftH, this.leftRects[0x13].y, this.leftRects[0x13].width, this.leftRects[0x13].height), string.Empty, style))
        {
            if (this.isShowTaskBlock)
            {
                if (PlayerManager.isInScene || (DomeSceneCore.Instance.eSceneType == ESceneType.EWild))
                {
                    this.GUIEvent(0x1a);
                }
            }
            else
            {
                this.GUIEvent(0xe2);
            }
        }
    }

    /// <summary>
    /// Draws the mount and pet buttons. It does nothing until PlayerManager.playerState exists.
    /// </summary>
    private void DrawControlButtons()
    {
        if (PlayerManager.playerState == null)
        {
            return;
        }
        // The mount icon reflects HasMount. A click sends 0xde when there is no mount and 0xdf
        // when mounted.
        if (PlayerManager.playerState.HasMount)
        {
            GUI.DrawTexture(this.leftRects[13], this.leftTextures[10]);
        }
        else
        {
            GUI.DrawTexture(this.leftRects[13], this.leftTextures[0x24]);
        }
        if (GUI.Button(this.leftRects[13], string.Empty, CommonStyle.fightGUIBtnStyle12))
        {
            if (!PlayerManager.playerState.HasMount)
            {
                this.GUIEvent(0xde);
            }
            else
            {
                this.GUIEvent(0xdf);
            }
        }
        // With no current pet state, or no pet game object, the summon button is shown and sends
        // 0xdc.
        if ((PetManager.CurrPetState == null) || (PetManager.CurrPetState.BaseGameObject == null))
        {
            GUI.DrawTexture(this.leftRects[14], this.leftTextures[0x25]);
            if (GUI.Button(this.leftRects[14], string.Empty, CommonStyle.fightGUIBtnStyle12))
            {
                this.GUIEvent(0xdc);
            }
            // The summon glow and label need all three conditions: a pet owned, the TakePet scene
            // limit true, and a kfs[2] level strictly below the player's. For example, with both
            // at level 20 there is no glow.
            if ((PetManager.iCurrPetCount > 0) && Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.TakePet) && (this.kfs[2].kaifang_dengji < PlayerManager.player.iLevel))
            {
                Graphics.DrawFrameTexture(this.leftRects[14], CommonTexture2.frameTex, 8, 8, (int) (Time.time * 80f), Graphics.addtiveTextureMaterial);
                MyGUI.Label(this.leftRects[14], S._("召唤"), CommonText.str14middleStyles[0], 1f, new Color());
            }
        }
        else
        {
            GUI.DrawTexture(this.leftRects[15], this.leftTextures[12]);
            // The HP bar is a clipping group whose width is currHp/maxHp of the full width, with
            // the texture drawn full size inside so only that part shows. For example, 300/1200 HP
            // on a 100-pixel rect gives a 25-pixel group.
            GUI.BeginGroup(new Rect(this.leftRects[0x10].x, this.leftRects[0x10].y, (((float) PetManager.CurrPetState.CombatPart.iCurrHp) / ((float) PetManager.CurrPetState.CombatPart.iMaxHp)) * this.leftRects[0x10].width, this.leftRects[0x10].height));
            GUI.DrawTexture(new Rect(0f, 0f, this.leftRects[0x10].width, this.leftRects[0x10].height), this.leftTextures[13]);
            GUI.EndGroup();
            // The experience bar uses the same clipping technique with iCurrPetExp/iCurrPetUpExp.
            GUI.BeginGroup(new Rect(this.leftRects[0x11].x, this.leftRects[0x11].y, (((float) PetManager.iCurrPetExp) / ((float) PetManager.iCurrPetUpExp)) * this.leftRects[0x11].width, this.leftRects[0x11].height));
            GUI.DrawTexture(new Rect(0f, 0f, this.leftRects[0x11].width, this.leftRects[0x11].height), this.leftTextures[14]);
            GUI.EndGroup();
            MyGUI.Label(this.leftRects[0x48], "Lv." + PetManager.iCurrPetLevel, CommonText.str14middleStyles[0], 1f, new Color());
            GUI.DrawTexture(this.leftRects[14], this.leftTextures[11]);
            if (GUI.Button(this.leftRects[14], string.Empty, CommonStyle.fightGUIBtnStyle12))
            {
                // Clicking the pet portrait while a pet is out sends 0xdd.
                this.GUIEvent(0xdd);
            }
        }
    }

    /// <summary>
    /// Computes the slide offset as (angle/180 - 1) * (width + 4*scale). An angle of 180 gives 0,
    /// so the panel sits in place. An angle of 0 gives -(width + 4*scale), which moves the panel
    /// fully left of its rect.
    /// </summary>
    private void DrawTaskIndicator()
    {
        this.taskShiftH = ((this.rotateAngle_2 / 180f) - 1f) * (this.leftRects[0x33].width + (4f * Utils.fightGUIScale));
        float x = ((this.rotateAngle_2 / 180f) - 1f) * (this.leftRects[0x33].width + (4f * Utils.fightGUIScale));
        // The outer group clips to the panel rect. The inner group is shifted by sliderY and made
        // taller by sideHeight, so rows scroll inside the clip.
        GUI.BeginGroup(new Rect(x + this.leftRects[0x33].x, this.leftRects[0x33].y, this.leftRects[0x33].width, this.leftRects[0x33].height));
        GUI.BeginGroup(new Rect(0f, this.sliderY, this.leftRects[0x33].width, this.leftRects[0x33].height + this.sideHeight));
        // In a scene the list is taskIndicator. Otherwise it is fuBenTaskTrackList.
        if (PlayerManager.isInScene)
        {
            for (int i = 0; i < Control.taskManager.taskIndicator.Count; i++)
            {
                Task task;
                // Ids missing from tasks are skipped but still use up their row index, so they
                // leave an empty gap.
                if (Control.taskManager.tasks.TryGetValue(Control.taskManager.taskIndicator[i], out task))
                {
                    float rowY = i * this.leftRects[0x22].height;
                    Graphics.DrawTextureWithPixBorder(new Rect(this.leftRects[0x22].x, rowY + this.leftRects[0x22].y, this.leftRects[0x22].width, this.leftRects[0x22].height), this.leftTextures[0x26], 15);
                    // GUI.Button runs first on every pass. The click is acted on only when grow_2
                    // is false and sliderControl reports a click.
                    if ((GUI.Button(new Rect(this.leftRects[0x22].x, rowY + this.leftRects[0x22].y, this.leftRects[0x22].width, this.leftRects[0x22].height), string.Empty, CommonStyle.fightGUIBtnStyle7) && (!this.grow_2)) && this.sliderControl.IsClick)
                    {
                        // clickTask is set before GUIEvent(0xd5) so the event handler can read the
                        // chosen task.
                        this.clickTask = task;
                        this.GUIEvent(0xd5);
                    }
                    // A main task that cannot be accepted yet shows its required level in the
                    // title.
                    if ((task.state == Task.STATE_CANT_ACCEPT) && (task.type == Task.TYPE_MAIN))
                    {
                        GUI.Label(new Rect(this.leftRects[0x17].x, rowY + this.leftRects[0x17].y, this.leftRects[0x17].width, this.leftRects[0x17].height), string.Format(S._("【主-{0}级】{1}"), task.min_dengji, task.name), CommonText.str16leftStyles[0x13]);
                    }
                    else if (task.show_type == Task.TYPE_MAIN_BRANCH)
                    {
                        // TYPE_STRING is indexed with type-1, so task types are expected to start
                        // at 1.
                        GUI.Label(new Rect(this.leftRects[0x17].x, rowY + this.leftRects[0x17].y, this.leftRects[0x17].width, this.leftRects[0x17].height), string.Format("{0}{1} (Lv.{2})", Task.TYPE_STRING[task.type - 1], task.name, task.min_dengji), CommonText.str16leftStyles[0x13]);
                    }
                    else
                    {
                        GUI.Label(new Rect(this.leftRects[0x17].x, rowY + this.leftRects[0x17].y, this.leftRects[0x17].width, this.leftRects[0x17].height), Task.TYPE_STRING[task.type - 1] + task.name, CommonText.str16leftStyles[0x13]);
                    }
                    GUI.Label(new Rect(this.leftRects[0x18].x, rowY + this.leftRects[0x18].y, this.leftRects[0x18].width, this.leftRects[0x18].height), task.mini_desc, CommonText.str16leftStyles[0]);
                    // A finished task shows the completed text in place of its mini_count
                    // progress.
                    if (task.state == Task.STATE_FINISHED)
                    {
                        GUI.Label(new Rect(this.leftRects[0x19].x, rowY + this.leftRects[0x19].y, this.leftRects[0x19].width, this.leftRects[0x19].height), S._("已完成"), CommonText.str16rightStyles[11]);
                    }
                    else
                    {
                        GUI.Label(new Rect(this.leftRects[0x19].x, rowY + this.leftRects[0x19].y, this.leftRects[0x19].width, this.leftRects[0x19].height), task.mini_count, CommonText.str16rightStyles[11]);
                    }
                }
            }
        }
        else
        {
            // This list has no main-task level formats and uses a plain texture. Its clicks also
            // require the scene type to be EWild.
            for (int j = 0; j < Control.taskManager.fuBenTaskTrackList.Count; j++)
            {
                Task task;
                if (Control.taskManager.tasks.TryGetValue(Control.taskManager.fuBenTaskTrackList[j], out task))
                {
                    float rowY = j * this.leftRects[0x22].height;
                    GUI.DrawTexture(new Rect(this.leftRects[0x22].x, rowY + this.leftRects[0x22].y, this.leftRects[0x22].width, this.leftRects[0x22].height), this.leftTextures[0x26]);
                    if (((GUI.Button(new Rect(this.leftRects[0x22].x, rowY + this.leftRects[0x22].y, this.leftRects[0x22].width, this.leftRects[0x22].height), string.Empty, CommonStyle.fightGUIBtnStyle7) && (!this.grow_2)) && this.sliderControl.IsClick) && (SceneManager.sceneCore.eSceneType == ESceneType.EWild))
                    {
                        this.clickTask = task;
                        this.GUIEvent(0xd5);
                    }
                    GUI.Label(new Rect(this.leftRects[0x17].x, rowY + this.leftRects[0x17].y, this.leftRects[0x17].width, this.leftRects[0x17].height), Task.TYPE_STRING[task.type - 1] + task.name, CommonText.str16leftStyles[0x13]);
                    GUI.Label(new Rect(this.leftRects[0x18].x, rowY + this.leftRects[0x18].y, this.leftRects[0x18].width, this.leftRects[0x18].height), task.mini_desc, CommonText.str16leftStyles[0]);
                    if (task.state == Task.STATE_FINISHED)
                    {
                        GUI.Label(new Rect(this.leftRects[0x19].x, rowY + this.leftRects[0x19].y, this.leftRects[0x19].width, this.leftRects[0x19].height), S._("已完成"), CommonText.str16rightStyles[11]);
                    }
                    else
                    {
                        GUI.Label(new Rect(this.leftRects[0x19].x, rowY + this.leftRects[0x19].y, this.leftRects[0x19].width, this.leftRects[0x19].height), task.mini_count, CommonText.str16rightStyles[11]);
                    }
                }
            }
        }
        // These two EndGroup calls close the two BeginGroup calls above and must stay paired with
        // them.
        GUI.EndGroup();
        GUI.EndGroup();
    }

    /// <summary>
    /// Uses the same slide offset and nested scroll groups as DrawTaskIndicator.
    /// </summary>
    private void DrawTeamIndicator()
    {
        this.taskShiftH = ((this.rotateAngle_2 / 180f) - 1f) * (this.leftRects[0x33].width + (4f * Utils.fightGUIScale));
        float x = ((this.rotateAngle_2 / 180f) - 1f) * (this.leftRects[0x33].width + (4f * Utils.fightGUIScale));
        GUI.BeginGroup(new Rect(x + this.leftRects[0x33].x, this.leftRects[0x33].y, this.leftRects[0x33].width, this.leftRects[0x33].height));
        GUI.BeginGroup(new Rect(0f, this.sliderY, this.leftRects[0x33].width, this.leftRects[0x33].height + this.sideHeight));
        // num stays 0 outside a team, so the single invite row is drawn at row 0.
        int num = 0;
        if (TeamManager.FieldTeam.isInATeam)
        {
            // One row is drawn per entry in members, including empty slots. An empty slot shows a
            // placeholder and sends 0xe3 on click.
            for (int i = 0; i < TeamManager.FieldTeam.members.Length; i++)
            {
                num = i;
                Graphics.DrawTextureWithPixBorder(new Rect(this.leftRects[0x22].x, (num * this.leftRects[0x22].height) + this.leftRects[0x22].y, this.leftRects[0x22].width, this.leftRects[0x22].height), this.leftTextures[0x26], 15);
                if (TeamManager.FieldTeam.members[num] == null)
                {
                    GUI.DrawTexture(new Rect(this.leftRects[0x3a].x, this.leftRects[0x3a].y + (num * this.leftRects[0x22].height), this.leftRects[0x3a].width, this.leftRects[0x3a].height), this.leftTextures[0x16]);
                    if (GUI.Button(new Rect(this.leftRects[0x22].x, this.leftRects[0x22].y + (num * this.leftRects[0x22].height), this.leftRects[0x22].width, this.leftRects[0x22].height), string.Empty, CommonStyle.fightGUIBtnStyle7) && this.sliderControl.IsClick)
                    {
                        this.GUIEvent(0xe3);
                    }
                }
                else
                {
                    this.DrawDetailTeamItemInfo(num);
                }
            }
        }
        else
        {
            // Outside a team there is one row, and its button at slot 0x23 sends 0xe4.
            Graphics.DrawTextureWithPixBorder(new Rect(this.leftRects[0x22].x, this.leftRects[0x22].y + (num * this.leftRects[0x22].height), this.leftRects[0x22].width, this.leftRects[0x22].height), this.leftTextures[0x26], 15);
            GUI.DrawTexture(new Rect(this.leftRects[0x3b].x, this.leftRects[0x3b].y + (num * this.leftRects[0x22].height), this.leftRects[0x3b].width, this.leftRects[0x3b].height), this.leftTextures[0x17]);
            if (GUI.Button(new Rect(this.leftRects[0x23].x, this.leftRects[0x23].y + (num * this.leftRects[0x22].height), this.leftRects[0x23].width, this.leftRects[0x23].height), string.Empty, CommonStyle.fightGUIBtnStyle7) && this.sliderControl.IsClick)
            {
                this.GUIEvent(0xe4);
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
    }

    /// <summary>
    /// Draws one team member row, offset downward by teamIndex row heights, and opens the member
    /// menu on click.
    /// </summary>
    private void DrawDetailTeamItemInfo(int teamIndex)
    {
        MemberData data = TeamManager.FieldTeam.members[teamIndex];
        GUI.DrawTexture(new Rect(this.leftRects[0x1c].x, this.leftRects[0x1c].y + (teamIndex * this.leftRects[0x22].height), this.leftRects[0x1c].width, this.leftRects[0x1c].height), this.leftTextures[0x13]);
        GUI.DrawTexture(new Rect(this.leftRects[0x1a].x, this.leftRects[0x1a].y + (teamIndex * this.leftRects[0x22].height), this.leftRects[0x1a].width, this.leftRects[0x1a].height), this.leftTextures[0x12]);
        // ProfessorIcon is indexed directly by iProfession.
        GUI.DrawTexture(new Rect(this.leftRects[0x1b].x, this.leftRects[0x1b].y + (teamIndex * this.leftRects[0x22].height), this.leftRects[0x1b].width, this.leftRects[0x1b].height), CommonIcon.ProfessorIcon[data.iProfession]);
        MyGUI.Label(new Rect(this.leftRects[0x1f].x, this.leftRects[0x1f].y + (teamIndex * this.leftRects[0x22].height), this.leftRects[0x1f].width, this.leftRects[0x1f].height), string.Format("LV{0} {1}", data.iLevel, data.strName), CommonText.str14middleStyles[0], 1f, new Color());
        // Only the row at index 0 gets this extra mark. The menu logic below treats members[0] as
        // the captain.
        if (teamIndex == 0)
        {
            GUI.DrawTexture(new Rect(this.leftRects[0x20].x, this.leftRects[0x20].y + (teamIndex * this.leftRects[0x22].height), this.leftRects[0x20].width, this.leftRects[0x20].height), this.leftTextures[0x11]);
        }
        // A Flag of 0 or 3 shows the member's line number. Any other flag shows strFlag.
        GUI.Label(new Rect(this.leftRects[0x21].x, this.leftRects[0x21].y + (teamIndex * this.leftRects[0x22].height), this.leftRects[0x21].width, this.leftRects[0x21].height), (data.Flag == 0) || (data.Flag == 3) ? string.Format(S._("{0}线"), data.iLine) : data.strFlag, CommonText.str14middleStyles[0]);
        // While the member's unit and its CombatPart exist, their stats are copied into data. The
        // else branch then keeps drawing the last known values after the unit goes away.
        if ((data.duc != null) && (data.duc.CombatPart != null))
        {
            data.iMaxEnergy = data.duc.CombatPart.iMaxEnergy;
            data.iMaxHp = data.duc.CombatPart.iMaxHp;
            data.iCurrEnergy = data.duc.CombatPart.iCurrEnergy;
            data.iCurrHp = data.duc.CombatPart.iCurrHp;
            // Each bar is skipped when its maximum is zero, which avoids dividing by zero.
            if (data.duc.CombatPart.iMaxHp > 0)
            {
                GUI.BeginGroup(new Rect(this.leftRects[0x1d].x, this.leftRects[0x1d].y + (teamIndex * this.leftRects[0x22].height), (((float) data.duc.CombatPart.iCurrHp) / ((float) data.duc.CombatPart.iMaxHp)) * this.leftRects[0x1d].width, this.leftRects[0x1d].height));
                GUI.DrawTexture(new Rect(0f, 0f, this.leftRects[0x1d].width, this.leftRects[0x1d].height), this.leftTextures[20]);
                GUI.EndGroup();
            }
            if (data.duc.CombatPart.iMaxEnergy > 0)
            {
                // leftRects[30] is the same slot as 0x1e, which the width and height use.
                GUI.BeginGroup(new Rect(this.leftRects[30].x, this.leftRects[30].y + (teamIndex * this.leftRects[0x22].height), (((float) data.duc.CombatPart.iCurrEnergy) / ((float) data.duc.CombatPart.iMaxEnergy)) * this.leftRects[0x1e].width, this.leftRects[0x1e].height));
                GUI.DrawTexture(new Rect(0f, 0f, this.leftRects[0x1e].width, this.leftRects[0x1e].height), this.leftTextures[0x15]);
                GUI.EndGroup();
            }
        }
        else
        {
            if (data.iMaxHp > 0)
            {
                GUI.BeginGroup(new Rect(this.leftRects[0x1d].x, this.leftRects[0x1d].y + (teamIndex * this.leftRects[0x22].height), (((float) data.iCurrHp) / ((float) data.iMaxHp)) * this.leftRects[0x1d].width, this.leftRects[0x1d].height));
                GUI.DrawTexture(new Rect(0f, 0f, this.leftRects[0x1d].width, this.leftRects[0x1d].height), this.leftTextures[20]);
                GUI.EndGroup();
            }
            if (data.iMaxEnergy > 0)
            {
                GUI.BeginGroup(new Rect(this.leftRects[0x1e].x, this.leftRects[0x1e].y + (teamIndex * this.leftRects[0x22].height), (((float) data.iCurrEnergy) / ((float) data.iMaxEnergy)) * this.leftRects[0x1e].width, this.leftRects[0x1e].height));
                GUI.DrawTexture(new Rect(0f, 0f, this.leftRects[0x1e].width, this.leftRects[0x1e].height), this.leftTextures[0x15]);
                GUI.EndGroup();
            }
        }
        // When the player is captain, their own row opens menu list 9 and any other row opens list
        // 8. When not captain, the captain's row and other members' rows open list 6, and their
        // own row opens list 9.
        if (GUI.Button(new Rect(this.leftRects[0x22].x, this.leftRects[0x22].y + (teamIndex * this.leftRects[0x22].height), this.leftRects[0x22].width, this.leftRects[0x22].height), string.Empty, CommonStyle.fightGUIBtnStyle7) && this.sliderControl.IsClick)
        {
            // tag_obj carries the member's id and name through to OnMenuCallBack as its obj
            // argument.
            SocialBody tag_obj = new SocialBody();
            tag_obj.id = data.lRoleId;
            tag_obj.name = data.strName;
            if (teamIndex == 0)
            {
                if (TeamManager.FieldTeam.members[0].lRoleId == PlayerManager.player.id)
                {
                    Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, tag_obj, new GameMenuGUI.OnCallBack(this.OnMenuCallBack), SocialStaticInfo.AllSocialMenuItemLists[9].ToArray(), string.Format("LV{0} {1}", data.iLevel, data.strName)));
                }
                else
                {
                    Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, tag_obj, new GameMenuGUI.OnCallBack(this.OnMenuCallBack), SocialStaticInfo.AllSocialMenuItemLists[6].ToArray(), string.Format("LV{0} {1}", data.iLevel, data.strName)));
                }
            }
            else if (TeamManager.FieldTeam.members[0].lRoleId == PlayerManager.player.id)
            {
                Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, tag_obj, new GameMenuGUI.OnCallBack(this.OnMenuCallBack), SocialStaticInfo.AllSocialMenuItemLists[8].ToArray(), string.Format("LV{0} {1}", data.iLevel, data.strName)));
            }
            else if (data.lRoleId == PlayerManager.player.id)
            {
                Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, tag_obj, new GameMenuGUI.OnCallBack(this.OnMenuCallBack), SocialStaticInfo.AllSocialMenuItemLists[9].ToArray(), string.Format("LV{0} {1}", data.iLevel, data.strName)));
            }
            else
            {
                Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, tag_obj, new GameMenuGUI.OnCallBack(this.OnMenuCallBack), SocialStaticInfo.AllSocialMenuItemLists[6].ToArray(), string.Format("LV{0} {1}", data.iLevel, data.strName)));
            }
        }
    }

    /// <summary>
    /// A role already in the team only shows a tip, and isInviting is left unchanged in that case.
    /// Otherwise the role id is stored, and an invite is sent only if inviting is active, the id is
    /// nonzero and the role is online. Inviting is then turned off in every other case.
    /// </summary>
    public void OnSelectPlayer(SocialBody role, SocialType type, string tag_name)
    {
        if (TeamManager.FieldTeam.IsInTeam(role.id))
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("邀请对象已经在队伍中了"), false));
        }
        else
        {
            this.iSelectedFriend = role.id;
            if (this.isInviting && (this.iSelectedFriend != 0))
            {
                if (!role.online)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("无法邀请不在线的玩家!"), false));
                }
                else
                {
                    TeamManager.HandleTeamInvite(true, this.iSelectedFriend, TeamManager.FieldTeam.iSceneId, null);
                }
            }
            this.isInviting = false;
        }
    }

    /// <summary>
    /// obj must be the SocialBody built in DrawDetailTeamItemInfo, because the cast fails for any
    /// other type. Each item acts on that body's id or name, and unlisted items do nothing.
    /// </summary>
    private void OnMenuCallBack(SocialMenuItem menu_item, int item_index, object obj)
    {
        SocialBody body = (SocialBody) obj;
        switch (menu_item)
        {
            case SocialMenuItem.wildTeamChangeCaptain:
                TeamManager.HandleShiftLeader(true, TeamManager.FieldTeam.iTeamId, body.id, null);
                break;

            case SocialMenuItem.wildTeamKickout:
                TeamManager.HandleEnforceExitTeam(true, body.id, TeamManager.FieldTeam.iTeamId, null);
                break;

            case SocialMenuItem.wildTeamExit:
                TeamManager.HandleExitTeam(true, TeamManager.FieldTeam.iTeamId, null);
                break;

            case SocialMenuItem.checkPlayer:
                Control.playerManager.RequestOtherPlayerData(true, body.id, null);
                break;

            case SocialMenuItem.chat:
                ChatSystemGUI.SetToPrivateChat(body.id, body.name, body.profession);
                break;

            case SocialMenuItem.mail:
                SocialGUI.WriteMailToPlayer(body.id, body.name, string.Empty);
                break;

            case SocialMenuItem.copyName:
                // The name is appended to the existing chat input rather than replacing it, and
                // then the chat window is opened.
                ChatMainGUI.Instance.InputContent = ChatMainGUI.Instance.InputContent + body.name;
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Returns the team panel height as the number of member slots times leftRects[0x23].height, or
    /// one such height outside a team. For example, 5 slots at 40 gives 200.
    /// </summary>
    private float CalcTeamIndicatorHeight()
    {
        float num = 0f;
        if (TeamManager.FieldTeam.isInATeam)
        {
            num = TeamManager.FieldTeam.members.Length * this.leftRects[0x23].height;
            return num;
        }
        num = this.leftRects[0x23].height;
        return num;
    }

    /// <summary>
    /// This only acts while the team tab is shown. It sets the sideHeight read by the inner scroll
    /// group and scrolls back to the top.
    /// </summary>
    public void UpdateTaskBlockHeight()
    {
        if (!this.isShowTaskBlock)
        {
            this.sideHeight = this.CalcTeamIndicatorHeight();
            this.sliderControl.SlideToTop();
        }
    }

    /// <summary>
    /// Switches back to the task tab and picks the height routine that matches the list
    /// DrawTaskIndicator will show, based on isInScene.
    /// </summary>
    public void ResetTaskAndTeamIndicator()
    {
        this.isShowTaskBlock = true;
        if (PlayerManager.isInScene)
        {
            Control.taskManager.SetTaskIndicatorHeight();
        }
        else
        {
            Control.taskManager.SetTaskIndicatorHeight2();
        }
    }

    /// <summary>
    /// An invisible button over the chat icon sends 0xca.
    /// </summary>
    private void DrawChatBtn()
    {
        GUI.DrawTexture(this.rightRects[12], this.otherTextures[9]);
        if (GUI.Button(this.rightRects[12], string.Empty, GUIStyle.none))
        {
            this.GUIEvent(0xca);
        }
    }

    /// <summary>
    /// Keeps a hit combo count. Any value except -1 adds one and stamps lastHitTime with real time.
    /// A value of -1 resets the count to 0. Three hits show 3, and a following -1 shows 0.
    /// </summary>
    public void LocalPlayerHitDelegate(int value)
    {
        if (value != -1)
        {
            this.iBattleCount++;
            this.lastHitTime = Time.realtimeSinceStartup;
        }
        else
        {
            this.iBattleCount = 0;
        }
        this.battleNumber.ModifyValue(this.iBattleCount);
    }

    public GuiData GetGUIData()
    {
        return this.gdata;
    }

    /// <summary>
    /// Returns 1 whatever the GUI state is.
    /// </summary>
    public int CurrentClickButton()
    {
        return 1;
    }

    /// <summary>
    /// The open and close wrappers toggle only when the state differs, so calling one twice in a
    /// row has no further effect.
    /// </summary>
    public void CloseMenu_1()
    {
        if (this.isMenuStatus_1)
        {
            this.ToggleMenuBtn_1();
        }
    }

    public bool IsShowRightDownMenu()
    {
        return this.isMenuStatus_1;
    }

    public void CloseMenu_2()
    {
        if (this.isMenuStatus_2)
        {
            this.ToggleMenuBtn_2();
        }
    }

    public void OpenMenu_2()
    {
        if (!this.isMenuStatus_2)
        {
            this.ToggleMenuBtn_2();
        }
    }

    public void OpenMenu_1()
    {
        if (!this.isMenuStatus_1)
        {
            this.ToggleMenuBtn_1();
        }
    }

    /// <summary>
    /// Returns false with no tip when func has no entry in kfs. A level of -1 shows the not-open
    /// tip, and a level above the player's shows that level. For example, 30 against a level 25
    /// player shows "30级开放！" and fails, while an equal level passes. On success the right-hand menu
    /// is closed.
    /// </summary>
    public bool OpenModule(BtnFunc func)
    {
        bool flag = true;
        if (!this.kfs.ContainsKey((int) func))
        {
            return false;
        }
        if (this.kfs[(int) func].kaifang_dengji == -1)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("系统暂未开放！"), Color.green, false));
            flag = false;
        }
        else if (this.kfs[(int) func].kaifang_dengji > PlayerManager.player.iLevel)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format(S._("{0}级开放！"), this.kfs[(int) func].kaifang_dengji), Color.green, false));
            flag = false;
        }
        if (flag)
        {
            this.CloseMenu_1();
        }
        return flag;
    }
}
