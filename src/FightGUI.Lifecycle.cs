/*
 * Drives the battle HUD's lifetime and its per-frame logic. Open and Close set a visibility flag
 * on gdata. Free unloads textures and drops references on application quit, while FreeScene and
 * the Reset methods return counters, cooldowns and timers to their idle values between scenes.
 * Update runs every frame. It polls the network on an interval, advances the two menu animations
 * and the skill cooldowns, and then handles skill buttons, medicine, countdown timers and the
 * combo counter. The menu animations run only after ToggleMenuBtn_1 or ToggleMenuBtn_2 sets their
 * grow flag.
 */
using System;
using UnityEngine;
using ComponentEngine;

/// <summary>
/// 战斗界面管理类
/// </summary>
public partial class FightGUI : MonoBehaviour
{
    public void Open() { gdata.isShow = true; }
    public void Close() { gdata.isShow = false; }

    void OnApplicationQuit()
    {
        // Unloading here releases the HUD's assets when the application shuts down.
        Free();
    }

    /// <summary>
    /// Each texture is passed to Resources.UnloadAsset before its field is nulled, because
    /// unloading needs the reference. Collections are cleared before they are dropped. After this
    /// call most fields are null, so the HUD is not usable again unless they are reassigned.
    /// </summary>
    public void Free()
    {
        //释放内存
        gdata = null;
        Resources.UnloadAsset(redDotTex);
        this.redDotTex = null;
        kfs.Clear();
        kfs = null;

        allBtns.Clear();
        allBtns = null;

        this.tipsStyle = null;

        //背景主界面大图片集合
        foreach (var item in leftTextures)
        {
            Resources.UnloadAsset(item);
        }
        leftTextures = null;
        foreach (var item in rightTextures)
        {
            Resources.UnloadAsset(item);
        }
        rightTextures = null;
        foreach (var item in otherTextures)
        {
            Resources.UnloadAsset(item);
        }
        otherTextures = null;

        this.taskStyle = null;
        this.teamStyle = null;
        this.taskStyle2 = null;
        this.teamStyle2 = null;

        this.topRightArea_1.Clear();
        this.topRightArea_1 = null;

        this.bottomArea_1.Clear();
        this.bottomArea_1 = null;

        this.bottomArea_2.Clear();
        this.bottomArea_2 = null;

        this.bottomArea_3.Clear();
        this.bottomArea_3 = null;

        this.bottomRightArea_1.Clear();
        this.bottomRightArea_1 = null;

        this.bottomRightArea_2.Clear();
        this.bottomRightArea_2 = null;

        this.zhuShous.Clear();
        this.zhuShous = null;
        this.zhuShouTypes.Clear();
        this.zhuShouTypes = null;

        this.sliderControl = null;
        foreach (var item in dynTexs)
        {
            Resources.UnloadAsset(item);
        }
        dynTexs = null;

        //释放战斗UI按钮材质
        Resources.UnloadAsset(normalBtnUp);
        normalBtnUp = null;
        Resources.UnloadAsset(normalBtnDown);
        normalBtnDown = null;
        Resources.UnloadAsset(skillBtnUp);
        skillBtnUp = null;
        Resources.UnloadAsset(skillBtnDown);
        skillBtnDown = null;
        Resources.UnloadAsset(skillFabaoBtnUp);
        skillFabaoBtnUp = null;
        Resources.UnloadAsset(skillFabaoBtnDown);
        skillFabaoBtnDown = null;
        this.attackBtn = null;

        Resources.UnloadAsset(medicineBtnTexUp);
        medicineBtnTexUp = null;
        Resources.UnloadAsset(medicineBtnTexDown);
        medicineBtnTexDown = null;
        this.medicineButton = null;
        this.skillBtnStyle = null;

        // Skill marks are SkillMark objects rather than loaded assets, so they are only
        // dereferenced, not unloaded.
        skillMarks = null;
        this.coldHPMarks = null;
        Resources.UnloadAsset(texSkillUnLock);
        this.texSkillUnLock = null;
        
        battleNumber.Free();
    }

    /// <summary>
    /// The four timers are set to -1, which Update treats as inactive: its checks need a value
    /// above 0, and fLimitTime is also compared against -1 explicitly.
    /// </summary>
    public void FreeScene()
    {
        ResetNormalCounter();
        ResetSkillCold();
        CloseMenu_2();
        this.fFubenCountDownTime = -1f;
        this.fReadyTime = -1f;
        this.fFightLimitTime = -1f;
        this.fLimitTime = -1f;
        this.HideAllUI = (int)HIDEUIFLAG.NONE;
        this.DisableAttack = (int)DISABLEATTACKTYPE.NONE;
    }

    public void ResetNotifyNum()
    {
        topRightArea_1.Reset();
        bottomArea_1.Reset();
        bottomArea_2.Reset();
        bottomArea_3.Reset();
        bottomRightArea_1.Reset();
        bottomRightArea_2.Reset();
    }

    public void ResetNormalCounter()
    {
        timeCounterType = 0;
        normalCounter = 0;
        isFirstMsg = true;
    }

    public void ResetSkillCold()
    {
        //取消技能冷却标注
        if (this.skillMarks == null) return;
        // Each mark gets a zero cooldown and its consume-cooldown state is switched off, so every
        // skill button appears ready.
        for (int i = 0; i < skillMarks.Length; i++)
        {
            skillMarks[i].SetColdTime(0);
            skillMarks[i].ConsumeCold(false);
        }
    }

    public void ColdMedicine(float time)
    {
        // Zero or negative durations are ignored. The first valid call creates the mark tinted
        // black, and later calls reuse it and only restart its cooldown.
        if (time <= 0f) return;
        if (coldHPMarks == null)
        {
            coldHPMarks = new SkillMark(time);
            coldHPMarks.SetMarkColor(Color.black);
        }
        else
        {
            coldHPMarks.SetColdTime(time);
        }
    }

    public Vector2 GetMemberChatVector2(int index)
    {
        // The anchor is leftRects[40]. X is kept, Y starts at the rect's y plus its width, and
        // each index moves down by the rect's height. For example, rect (10,100,30,20) with index
        // 2 gives (10, 100+30+2*20) = (10,170).
        Vector2 pos = new Vector2(leftRects[40].x, leftRects[40].y);
        pos.y += leftRects[40].width;
        pos.y += index * leftRects[40].height;
        return pos;
    }

    /// <summary>
    /// Update
    /// </summary>
    public void Update()
    {
        if (Control.gameStatus == Control.STATUS_GAMELOOP)
        {
            // Only during the game loop, fCheckNetwork counts down. When it reaches zero it is
            // reloaded with the interval and a network check is requested.
            fCheckNetwork -= Time.deltaTime;
            if (fCheckNetwork <= 0)
            {
                fCheckNetwork = PlayerManager.CHECK_NETWORK_INTER;
                Control.playerManager.HandleCheckNetwrok(true, null);
            }
        }

        // The "just closed NPC talk" flag stays set for 0.5 seconds after the talk window closes,
        // then it is cleared.
        if (GameStoryGUI.isJustCloseNPCTalkGUI && Time.time - GameStoryGUI.fStoreCloseNPCTalkTime >= 0.5f)
        {
            GameStoryGUI.isJustCloseNPCTalkGUI = false;
        }

        MenuUpdate_1();
        MenuUpdate_2();

        //技能冷却CD
        for (int i = 0; i < skillMarks.Length; i++)
        {
            // Cooldowns advance every frame whether or not the player is in a scene. Null slots
            // are skipped.
            if (skillMarks[i] != null)
            {
                skillMarks[i].Update();
            }
        }

        //不在场景内
        if (PlayerManager.isInScene == false)
        {
            //正计时
            if (timeCounterType == 1)
            {
                // Counting up happens only when timeCounterType is 1, and ResetNormalCounter sets
                // it back to 0.
                normalCounter += Time.deltaTime;
            }

            // The rest of the HUD input and timer work waits until the scene is ready and the HUD
            // is not hidden.
            if (SceneManager.isReady == false || this.isHideAll) return;
            //技能栏
            if (PlayerManager.playerSkills != null)
            {
                for (int i = 0; i < attackBtn.Length; i++)
                {
                    // Slot 6 is the magic-weapon button. With the fabao module open, it is skipped
                    // unless the scene allows magic weapons and at least one weapon is activated.
                    // With the module closed, it is shown only while the novice guide still needs
                    // to show the magic-skill guide.
                    if (i == 6)
                    {
                        if(Control.fightGUI.CheckPlayerOpenModule(BtnFunc.fabao))
                        {
                            if (!Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.UseMagicWweapon) || MagicWeaponManager.activited_weapon_count < 1)
                                continue;
                        }
                        else if (!Control.noviceGuideManager.isNeedShowMagicSkillGuide)
                            continue;
                    }
                    // A click records the clicked skill and the state of its mark before any event
                    // is raised.
                    if (attackBtn[i].Update(attackBtnRects[i]))
                    {
                        SceneManager.isTouchGUIButton = true;
                        if (skillMarks[i] != null)
                        {
                            clickPlayerSkill = PlayerManager.playerSkills[i];
                            clickSkillState = skillMarks[i].State;

                            // A skill that is not Enable raises the unlock event, or the fabao
                            // event for slot 6. The break then stops checking the remaining
                            // buttons this frame. Enabled skills raise the fabao event for slot 6
                            // and event code 208 for the others.
                            if (PlayerManager.playerSkills[i].iCurrState != (int)PlayerSkill.State.Enable)
                            {
                                if (i == 6)
                                {
                                    GUIEvent((int)BtnFunc.skillFabao);
                                }
                                else
                                {
                                    GUIEvent((int)BtnFunc.skillUnlock);
                                }
                                break;
                            }
                            GUIEvent(i == 6 ? (int)BtnFunc.skillFabao : 208);
                        }
                    }
                }
            }

            // The medicine cooldown mark is updated here, after the skill buttons.
            if (coldHPMarks != null)
            {
                coldHPMarks.Update();
            }

            //药水
            if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.UseHPMP) && medicineButton.Update(rightRects[10]))
            {
                // The && means the medicine button is polled only when the scene permits HP/MP
                // use.
                SceneManager.isTouchGUIButton = true;
                GUIEvent((int)BtnFunc.medicineHp);
            }

            // The dungeon exit countdown pauses while a guide is running. When it reaches zero it
            // is clamped to 0 and the exit request is sent once, because the value is no longer
            // above 0.
            if (fFubenCountDownTime > 0f && !Control.myGuideManager.IsGuiding)
            {
                fFubenCountDownTime -= Time.deltaTime;
                if (fFubenCountDownTime <= 0f && PlayerManager.isInScene == false)
                {
                    fFubenCountDownTime = 0f;
                    FubenManager.HandleExitCheckpoint(true, null);
                }
            }

            // When the level time limit expires, it starts a 10-second exit countdown that the
            // block above handles. For example, 0.01 with deltaTime 0.02 becomes -0.01, which is
            // then clamped to 0 and the countdown is set to 10.
            if (this.fLimitTime != -1f && fLimitTime > 0f)
            {
                fLimitTime -= Time.deltaTime;
                if (fLimitTime < 0f)
                {
                    fLimitTime = 0f;
                    this.fFubenCountDownTime = 10;
                }
            }

            // The ready and fight-limit timers only count down and settle at 0 instead of going
            // negative.
            if (this.fReadyTime > 0f)
            {
                fReadyTime -= Time.deltaTime;
                if (fReadyTime < 0f)
                {
                    fReadyTime = 0;
                }
            }

            if (this.fFightLimitTime > 0f)
            {
                fFightLimitTime -= Time.deltaTime;
                if (fFightLimitTime < 0f)
                {
                    fFightLimitTime = 0;
                }
            }

            // The combo count resets after 4 seconds without a hit. Real time since startup is
            // used, so time scaling does not stretch this window.
            if (Time.realtimeSinceStartup - lastHitTime > 4f && iBattleCount > 0)
            {
                iBattleCount = 0;
                battleNumber.ModifyValue(iBattleCount);
            }
            battleNumber.Action();
        }
        //新手引导
        if (PlayerManager.isInScene)
        {
            // The novice guide runs only while the player is in a scene.
            Control.noviceGuideManager.Action();
        }

        if (sliderControl != null && isMenuStatus_2)
        {
            // The slider position is read only while the second menu is in its open state.
            sliderY = sliderControl.SliderUpDown(sideHeight, 0f, false);
        }

        if (DomeSceneCore.Instance.eSceneType == ESceneType.EBrotherhood ||
            DomeSceneCore.Instance.eSceneType == ESceneType.EStrideGuild)
        {
            // The guild fight GUI ticks only in the two guild scene types. Chat updates run in
            // every case.
            GuildFightGUI.Instance.Action();
        }

        ChatMiniGUI.Instance.Action();
        ChatBubbleGUI.Instance.Action();
    }

    //按钮菜单
    void MenuUpdate_1()
    {
        // speed_1 rises by 3 × deltaTime, so the animation lasts about a third of a second,
        // roughly 20 frames at 60 fps. At 1, an open menu collapses to 0, is hidden, resets its
        // angle and opens the mini chat. A closed menu instead snaps to 1, rotates 45 degrees and
        // closes the chat. The status then flips.
        if (grow_1)
        {
            speed_1 += Time.deltaTime * 3;
            ButtonListUpdate_1(speed_1, isMenuStatus_1);
            if (speed_1 >= 1)
            {
                grow_1 = false;
                speed_1 = 0;

                if (isMenuStatus_1)
                {
                    ButtonListUpdate_1(0f, isMenuStatus_1);
                    isMenuShow_1 = false;
                    rotateAngle_1 = 0;
                    ChatMiniGUI.Instance.Open();
                }
                else
                {
                    ButtonListUpdate_1(1f, isMenuStatus_1);
                    rotateAngle_1 = 45;
                    ChatMiniGUI.Instance.Close();
                }
                isMenuStatus_1 = !isMenuStatus_1;
            }
        }
    }

    void MenuUpdate_2()
    {
        // This follows the same timing as menu 1, but expanding rotates the button to 180 degrees
        // and the chat is not touched.
        if (grow_2)
        {
            speed_2 += Time.deltaTime * 3;
            ButtonListUpdate_2(speed_2, isMenuStatus_2);
            if (speed_2 >= 1)
            {
                grow_2 = false;
                speed_2 = 0;

                if (isMenuStatus_2)
                {
                    ButtonListUpdate_2(0f, isMenuStatus_2);
                    isMenuShow_2 = false;
                    rotateAngle_2 = 0;
                }
                else
                {
                    ButtonListUpdate_2(1f, isMenuStatus_2);
                    rotateAngle_2 = 180;
                }
                isMenuStatus_2 = !isMenuStatus_2;
            }
        }
    }

    /// <summary>
    /// 来回缩放按钮_1
    /// </summary>
    public void ToggleMenuBtn_1()
    {
        // Setting grow_1 starts the animation. isMenuShow_1 is turned on at once so the list is
        // visible while it animates, and it is cleared only when a collapse finishes.
        grow_1 = true;
        if (!isMenuShow_1)
        {
            isMenuShow_1 = true;
        }
    }

    /// <summary>
    /// 来回缩放按钮_2
    /// </summary>
    public void ToggleMenuBtn_2()
    {
        // This mirrors ToggleMenuBtn_1 for the second menu.
        grow_2 = true;
        if (!isMenuShow_2)
        {
            isMenuShow_2 = true;
        }
    }

    //绘制信号强弱贴图
    void DrawSignalStrength(int i)
    {
        // The level is clamped to 1..4 before it selects a texture. For example, 0 draws
        // rightTextures[1] and 7 draws rightTextures[4], always inside rightRects[1].
        i = (i < 1) ? 1 : i;
        i = (i > 4) ? 4 : i;
        switch (i)
        {
            case 1:
                GUI.DrawTexture(rightRects[1], rightTextures[1]);
                break;
            case 2:
                GUI.DrawTexture(rightRects[1], rightTextures[2]);
                break;
            case 3:
                GUI.DrawTexture(rightRects[1], rightTextures[3]);
                break;
            case 4:
                GUI.DrawTexture(rightRects[1], rightTextures[4]);
                break;
        }
    }
}
