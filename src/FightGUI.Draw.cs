/*
 * Draws the player's heads-up display each GUI pass with Unity's immediate-mode GUI, so every call
 * here only works while Unity is running OnGUI. Draw is the entry point. It always draws the
 * header with portrait, level and power; then it branches on PlayerManager.isInScene: one side
 * shows stamina, menus and promo buttons, the other shows HP and energy, guild battle panels, team
 * lists, boss HP, combat buttons and timers. Both paths then share the experience bar, minimap,
 * navigation text, signal, clock and chat. Progress bars throughout use one pattern: a GUI group
 * whose width is scaled by the fill fraction clips a full-size texture. The collect bar keeps its
 * state in collect_bar_event: StartCollectBar sets it, ShowCollectBar (run at the end of Draw)
 * advances it and fires its callback, and StopCollectBar drops it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ComponentEngine;

public partial class FightGUI : MonoBehaviour {

    // draw
    public void Draw() {
        // Nothing below is drawn while the HUD is hidden or there is no player, and every later
        // line reads PlayerManager.player without checking it again.
        if (!gdata.isShow || PlayerManager.player == null) {
            return;
        }

		// isHideAll is checked separately, so it suppresses the whole HUD even when gdata.isShow
		// is true.
		if (isHideAll) {
			return;
		}

        //左上区域
        GUI.DrawTexture(leftRects[3],leftTextures[2]);          
        GUI.DrawTexture(leftRects[4],leftTextures[3]);          
        // Shifts the number's x position right by one cell width per digit before it is passed to
        // DrawBattleNumber; for example, a power of 12345 moves x by 5 × leftRects[5].width.
        float zhanliWidthParam = PlayerManager.player.iPlayerTotalZhanLi.ToString().Length*leftRects[5].width;
        Graphics.DrawBattleNumber(PlayerManager.player.iPlayerTotalZhanLi,1,leftRects[5].x+zhanliWidthParam,leftRects[5].y,leftRects[5].width,leftRects[5].height,CommonTexture2.NumberStyleZhanli);  //战力

        GUI.DrawTexture(leftRects[6],leftTextures[4]);                  
        if (PlayerManager.isInScene){           
            // Clamps the displayed stamina to the base value so the bar never grows wider than its
            // slot; the label below still shows the raw values, so 150 stamina with a base of 120
            // gives a full bar and the text "150/120".
            int shownTiLi = (PlayerManager.player.iTiLi > PlayerManager.player.iBaseTiLi) ? PlayerManager.player.iBaseTiLi : PlayerManager.player.iTiLi;
            // BeginGroup clips whatever is drawn inside it to the group rect, so drawing the
            // full-width texture at 0,0 inside a group narrowed to the fill fraction shows a
            // partial bar; for example, 60 of 120 fills half of leftRects[7].
            GUI.BeginGroup(new Rect(leftRects[7].x,leftRects[7].y,leftRects[7].width*((float)shownTiLi/(float)PlayerManager.player.iBaseTiLi),leftRects[7].height));
            GUI.DrawTexture(new Rect(0,0,leftRects[7].width,leftRects[7].height),leftTextures[5]);
            GUI.EndGroup();

            GUI.DrawTexture(leftRects[8],leftTextures[6]);

            GUI.Label(leftRects[57],PlayerManager.player.iTiLi+"/"+PlayerManager.player.iBaseTiLi,CommonText.str18middleStyles[0]);          //体力

            // The button has an empty label and is drawn over the plus icon, so the icon shows
            // through and a click raises event 203.
            if (GUI.Button(leftRects[9],"",CommonStyle.addButtonRectStyle)) {
                GUIEvent(203);                                    //购买体力
            }
        } else {
            // HP and energy are shown only when fight attributes exist; the fill widths use the
            // same clipping-group pattern, for example 750 of 1000 HP fills three quarters of
            // leftRects[10].
            if (PlayerManager.playerFightAttr != null) {
                GUI.BeginGroup(new Rect(leftRects[10].x,leftRects[10].y,leftRects[10].width*((float)(PlayerManager.playerFightAttr.iCurrHp/(float)PlayerManager.playerFightAttr.iMaxHp)),leftRects[10].height));
                GUI.DrawTexture(new Rect(0,0,leftRects[10].width,leftRects[10].height),leftTextures[7]);
                GUI.EndGroup();
                GUI.Label(leftRects[10],PlayerManager.playerFightAttr.iCurrHp+"/"+PlayerManager.playerFightAttr.iMaxHp,CommonText.str16middleStyles[0]);
                GUI.DrawTexture(leftRects[11],leftTextures[8]);
                GUI.BeginGroup(new Rect(leftRects[12].x,leftRects[12].y,leftRects[12].width*((float)(PlayerManager.playerFightAttr.iCurrEnergy/(float)PlayerManager.playerFightAttr.iMaxEnergy)),leftRects[12].height));
                GUI.DrawTexture(new Rect(0,0,leftRects[12].width,leftRects[12].height),leftTextures[9]);
                GUI.EndGroup();
                GUI.Label(leftRects[12],PlayerManager.playerFightAttr.iCurrEnergy+"/"+PlayerManager.playerFightAttr.iMaxEnergy,CommonText.str16middleStyles[0]);
            }

            // 状态显示
            if (PlayerManager.playerState != null) {
                // The status elements are delegated to the player state's own drawer, which gets
                // the anchor rect and the width taken from leftRects[69].
                PlayerManager.playerState.Draw.DrawElem(leftRects[68], leftRects[69].width);
            }
        }
                
        GUI.DrawTexture(leftRects[0],leftTextures[0]);          //头像
        if (PlayerManager.player.texPhoto!=null){
            GUI.DrawTexture(leftRects[1],PlayerManager.player.texPhoto);
        }
        // The invisible button comes after the frame and the photo, so it sits on top of them in
        // the same rect, and a click on the portrait raises event 200.
        if (GUI.Button(leftRects[0],"",CommonStyle.fightGUIBtnStyle3)){
            GUIEvent(200);
        }

        GUI.DrawTexture(leftRects[2],leftTextures[1]);          
        // The level text is drawn over its own background texture in the same rect.
        GUI.Label(leftRects[2],PlayerManager.player.iLevel.ToString(),CommonText.str22middleStyles[0]);

        DrawControlButtons();             

        //显示任务信息等
        // [1] 非副本地图下才显示
        // [2] 帮战/跨服帮战下不显示
        if (PlayerManager.isInScene || !Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.ShowMember) &&
            DomeSceneCore.Instance.eSceneType != ESceneType.EBrotherhood && DomeSceneCore.Instance.eSceneType != ESceneType.EStrideGuild) {
            DrawTaskInfoAndTeamBlock();
        }

        if (PlayerManager.isInScene) {
            //时装按钮
            GUI.DrawTexture(leftRects[55],leftTextures[42]);
            if(GUI.Button(leftRects[55],"",GUIStyle.none)){
                GUIEvent(205);           
            }
            // The overlay rotates by rotateAngle_1, which is read here but changed elsewhere, so
            // the animation only advances if that value keeps changing.
            Graphics.DrawRotateTexture(leftRects[56],rotateAngle_1,leftTextures[43]);         

            int notifyNum = GetNotifyNum(BtnFunc.shizianniu);
            // The badge appears only when there are pending notices, the menu is closed and
            // isNeedShowCrossNotify is set; counts above 9 show "N", so 12 displays as N and 7 as
            // "7".
            if (notifyNum>0 && !isMenuShow_1 && isNeedShowCrossNotify) {             
                GUI.DrawTexture(rightRects[27],otherTextures[11]);
                MyGUI.Label(rightRects[27],(notifyNum>9)?"N":notifyNum.ToString(),CommonText.str16middleStyles[0]);
            }                        

            // The menu areas are drawn only once updateBtnsFlag is set; isMenuShow_1 then picks
            // either the two bottom rows plus the first bottom-right area, or the third bottom row
            // plus the second bottom-right area.
            if (updateBtnsFlag){
                topRightArea_1.Draw();
                if (isMenuShow_1) {
                    bottomArea_1.Draw();
                    bottomArea_2.Draw();

                    bottomRightArea_1.Draw();
                } else {
                    bottomArea_3.Draw();
                    
                    bottomRightArea_2.Draw();
                }                             
            }

            //充值送元宝
            if (VIPManager.iRechargedIngot==0 || Control.fightGUI.isShowRechargeBtn){
                Graphics.DrawEffectImage(dynRect,dynTexs[3],0.5f);
                if (GUI.Button(dynRect,"",CommonStyle.fightGUIBtnStyle1)){
                    GUIEvent(17);
                }             
            } else if (dynType==1){         //福利
                Graphics.DrawEffectImage(dynRect,dynTexs[0],0.5f);
                if (GUI.Button(dynRect,"",CommonStyle.fightGUIBtnStyle1)){
                    GUIEvent(214);                                  //功能介绍
                }
            } else if (dynType==2){         //优惠卡
                Graphics.DrawEffectImage(dynRect,dynTexs[1],0.5f);
                if (GUI.Button(dynRect,"",CommonStyle.fightGUIBtnStyle1)){
                    GUIEvent(215);                                  //功能介绍
                }
            } else if (dynType==3){         //投资卡
                Graphics.DrawEffectImage(dynRect,dynTexs[2],0.5f);
                if (GUI.Button(dynRect,"",CommonStyle.fightGUIBtnStyle1)){
                    GUIEvent(216);                                  //功能介绍
                }
            }
            //新手引导绘制
            Control.noviceGuideManager.DrawDefaultGuidArrow(Control.myGuideManager.GuideRes);
            
        } else { //在副本中
			// Guild battle scenes hand their panel to GuildFightGUI; the switch below breaks out
			// for these two types, so they get no battle info box.
			if (DomeSceneCore.Instance.eSceneType == ESceneType.EBrotherhood || DomeSceneCore.Instance.eSceneType == ESceneType.EStrideGuild) {
				// 帮战/跨服帮战界面
				GuildFightGUI.Instance.Draw ();
			}

            // 帮派关卡boss
            GuildActivity act = null;
            switch (DomeSceneCore.Instance.eSceneType) {
            case ESceneType.EBrotherhood:
			case ESceneType.EStrideGuild:
                break;
            case ESceneType.EGuildBoss:
                {
                    // Both counts are shown only when a HomeBoss activity is found. Members count
                    // every player unit in the scene against team_max_player, and the BOSS line
                    // shows activated minus killed over activated, for example 5 activated and 2
                    // killed gives "3/5".
                    act = GuildManager.GuildActivities.Find(item => item.type == GuildActivityType.HomeBoss);
					if (act) {
						DrawBattleInfo(
							string.Format(S._("成员:{0}/{1}"),
		                              DomeSceneCore.Instance.GetUnits(item => item.uType == EUnitType.EPlayer).Count,
		                              act.team_max_player),
		                        string.Format(S._("BOSS数量:{0}/{1}"), 
		                              GuildManager.ActivatedBossCount - GuildManager.KilledBossCount,
		                              GuildManager.ActivatedBossCount));
					}
                    break;
                }
            case ESceneType.EGuildPillage:
                {
                    // Players are split by camp against the local player's bCamp: same camp counts
                    // as members, any other camp as enemies, and both are shown over the same
                    // team_max_player.
                    act = GuildManager.GuildActivities.Find(item => item.type == GuildActivityType.HomeLoot);
					if (act) {
						DrawBattleInfo(
							string.Format(S._("成员:{0}/{1}"),
		                              DomeSceneCore.Instance.GetUnits(item =>
			                                                      item.uType == EUnitType.EPlayer
			                                                      && item.bCamp == DomeSceneCore.Instance.LocalPlayerUnit.bCamp
								).Count, act.team_max_player),
							string.Format(S._("敌方:{0}/{1}"),
		                              DomeSceneCore.Instance.GetUnits(item =>
			                                                      item.uType == EUnitType.EPlayer
			                                                      && item.bCamp != DomeSceneCore.Instance.LocalPlayerUnit.bCamp
								).Count, act.team_max_player));
					}
                    break;
                }
            case ESceneType.EGuildRobber:
                {
                    // Members count every player unit regardless of camp, and the second line
                    // shows only the number of robber entries, with no maximum.
                    act = GuildManager.GuildActivities.Find(item => item.type == GuildActivityType.HomeRobber);
					if (act) {
						DrawBattleInfo(
							string.Format(S._("成员:{0}/{1}"),
		                              DomeSceneCore.Instance.GetUnits(item =>
			                                                      item.uType == EUnitType.EPlayer
				                                                      ).Count, act.team_max_player),
							string.Format(S._("强盗总波数:{0}"),
		                              GuildManager.GuildHomeRobers.Count));
					}
                    break;
                }
            default:
                break;
            }            

            // 战神界战斗过程中的提示信息
            TrialsManager.DrawTips();

            //右侧显示队伍
            if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.ShowMember)){
                // Our team list is hidden while isMenuStatus_2 is set, but the enemy list is drawn
                // whenever an opposing team exists.
                if (Control.athleticsTeamManager.myTeam!=null && !isMenuStatus_2){
                    DrawTeamInfo(Control.athleticsTeamManager.myTeam);
                }
                if (Control.athleticsTeamManager.otherTeam!=null){
                    DrawEnemyTeamInfo(Control.athleticsTeamManager.otherTeam);
                }                
            }            

            //副本倒计时
            if (fFubenCountDownTime>=0f){
                // The countdown text uses the absolute value truncated to whole seconds, so 4.7
                // shows as 4; the rect is given in reference pixels scaled by Utils.scaleX and
                // scaleY.
                MyGUI.Label(new Rect(352*Utils.scaleX,129*Utils.scaleY,591*Utils.scaleX,57*Utils.scaleY),
                    string.Format(S._("你将在<color={0}>{1}</color>秒后离开副本"),CommonText.strTextColors[5],(int)Mathf.Abs(fFubenCountDownTime)),CommonText.str28middleStyles[11]);
            }

            // DrawBossHP returns early on its own when there is no boss or it is dead, so no check
            // is needed here.
            DrawBossHP(SceneManager.sceneCore.NearestBoss);
            
            //战斗数值框
            battleNumber.Draw();
                
            if (isNeedShowReliveBtn) {
                if (GUI.Button(otherRects[11],"",CommonStyle.fightGUIBtnStyle9)){
                    // The flag is raised before the event is dispatched, marking that this press
                    // landed on a GUI button.
                    SceneManager.isTouchGUIButton = true;
                    GUIEvent(211);
                }
            }
			
            //显示场景内技能按钮
            if (Control.sceneManager.IsNeedShowEffectBtn()){
                // The icon reflects the current value of Config.ShowOtherPlayerSkillEffect, and
                // the invisible button over it raises event 224.
                if (Config.ShowOtherPlayerSkillEffect) {
                    GUI.DrawTexture(rightRects[9],rightTextures[15]);
                } else {
                    GUI.DrawTexture(rightRects[9],rightTextures[16]);
                }
                if (GUI.Button(rightRects[9],"",GUIStyle.none)){       
                    SceneManager.isTouchGUIButton = true;
                    GUIEvent(224);
                }
            }

            if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.AutoFight) ||  //全自动
                Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.RangeHangUp)) { //范围挂机
                // The auto button is shown when either the full-auto or the range hang-up limit
                // applies, and the highlight texture is drawn over it while the AI controls the
                // player.
                if (GUI.Button(rightRects[8],"",CommonStyle.fightGUIBtnStyle4)){
                    SceneManager.isTouchGUIButton = true;
                    GUIEvent(209);                                  //自动按钮
                }
                if (PlayerManager.playerState.IsAiControl){
                    GUI.DrawTexture(rightRects[8],otherTextures[8]);
                }
            }

            // This leave button uses rightRects[8], the same rect as the auto button above, so in
            // a guild home scene it is drawn in that slot.
            if (DomeSceneCore.Instance.eSceneType == ESceneType.EGuildHome) {
                if (GUI.Button(rightRects[8],"",CommonStyle.fightGUIBtnStyle11)){
                    SceneManager.isTouchGUIButton = true;
                    GUIEvent(219);                                  //离开领地战图
                }
            }

            //挑战胜利,返回按钮
            if (SceneManager.isCompleteFuBen){
                // The same rect serves as the return button after the instance is cleared (event
                // 217) and as the exit button before that (event 212).
                if (GUI.Button(rightRects[7],"",CommonStyle.fightGUIBtnStyle10)){
                    GUIEvent(217);
                }
            } else {
                //退出按钮
                if (GUI.Button(rightRects[7],"",CommonStyle.fightGUIBtnStyle8)){
                    GUIEvent(212);
                }
            }

            // 药水快捷按钮
            if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.UseHPMP)) {
                DrawMedicineBtn(rightRects[10],rightRects[11]);            
            }

            // 技能按钮
            DrawSkillButtons(PlayerManager.playerSkills);

            // 准备战斗状态
            if (fReadyTime>0f) {
                // The ready countdown draws the truncated whole seconds as picture digits, so 2.9
                // shows as 2, sized by fightGUIScale.
                AthleticsGUI.DrawPicNumber(new Rect(bottom_12.x, bottom_12.y, 37f * Utils.fightGUIScale, 49f * Utils.fightGUIScale),
                                (int)fReadyTime, CommonTexture2.NumberStyle5);
            }

            // 战斗剩余时间
            if (fFightLimitTime>0f) {
                DrawFubenTime2(string.Format(S._("战斗时间:{0}"),Utils.GetTime(fFightLimitTime)));
            }
        }
        
        // The experience bar is outside the branch, so it is drawn in both modes.
        GUI.DrawTexture(otherRects[1],otherTextures[1]);
        // The positive check keeps the fraction from dividing by zero; for example, 300 of 1200
        // experience fills a quarter of otherRects[2].
        if (PlayerManager.player.iUpdateExp > 0) {
			GUI.BeginGroup(new Rect(otherRects[2].x,otherRects[2].y,otherRects[2].width*((float)PlayerManager.player.iCurExp/(float)PlayerManager.player.iUpdateExp),otherRects[2].height));
            GUI.DrawTexture(new Rect(0,0,otherRects[2].width,otherRects[2].height),otherTextures[2]);		//经验
            GUI.EndGroup();
        }

        // The minimap needs both the scene's ShowMap permission and the map's own visible flag,
        // and clicking it raises event 210 to enlarge it.
        if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.ShowMap) && Control.sceneManager.miniMap.GetShow()){               //显示小地图
            GUI.DrawTexture(rightRects[3],rightTextures[8]);
            Control.sceneManager.miniMap.Draw();                                                                    //地图
            if (GUI.Button(rightRects[3],"",GUIStyle.none)){   
                SceneManager.isTouchGUIButton = true;            
                GUIEvent(210);              //地图放大
            }
                        
            if (!PlayerManager.isInScene) {
                // timeCounterType 1 shows normalCounter and 0 shows fLimitTime; any other value
                // shows no timer.
                if (timeCounterType==1){
                    DrawFubenTime1(string.Format(S._("挑战时间:{0}"),Utils.GetTime(normalCounter)));
                } else if (timeCounterType==0){
                    DrawFubenTime1(string.Format(S._("挑战时间:{0}"),Utils.GetTime(fLimitTime)));
                }
            }            
        }

        /** 显示寻路图标 */
        if (PlayerManager.playerState != null && PlayerManager.playerState.CurrNavPathPoint != null) {
            string info = S._("自动寻路中");
            if (PlayerManager.playerState.IsAiControl) {
                info = S._("自动战斗中");
            }
            // The dots cycle every 3 seconds in half-second steps, growing from one to five on
            // each side and then showing plain text for the last half second; for example,
            // Time.time 7.2 gives 1.2 and three dots per side.
            if (Time.time % 3.0f < 0.5f) {
                MyGUI.Label(otherRects[8], "·" + info + "·", CommonText.str24middleStyles[0]);
            } else if (Time.time % 3.0f >= 0.5f && Time.time % 3.0f < 1f) {
                MyGUI.Label(otherRects[8], "··" + info + "··", CommonText.str24middleStyles[0]);
            } else if (Time.time % 3.0f >= 1.0f && Time.time % 3.0f < 1.5f) {
                MyGUI.Label(otherRects[8], "···" + info + "···", CommonText.str24middleStyles[0]);
            } else if (Time.time % 3.0f >= 1.5f && Time.time % 3.0f < 2f) {
                MyGUI.Label(otherRects[8], "····" + info + "····", CommonText.str24middleStyles[0]);
            } else if (Time.time % 3.0f >= 2f && Time.time % 3.0f < 2.5f) {
                MyGUI.Label(otherRects[8], "·····" + info + "·····", CommonText.str24middleStyles[0]);
            } else {
                MyGUI.Label(otherRects[8], info, CommonText.str24middleStyles[0]);
            }
        }
        

        //显示信号强度
        if(PlayerManager.lCurrNetwork <= 100){
            // Lower lCurrNetwork draws more bars: at most 100 gives 4, at most 200 gives 3, at
            // most 350 gives 2, and anything higher gives 1, so 150 draws 3.
            DrawSignalStrength(4);
        }else if(PlayerManager.lCurrNetwork <= 200){
            DrawSignalStrength(3);
        }else if(PlayerManager.lCurrNetwork <= 350){
            DrawSignalStrength(2);
        }else{
            DrawSignalStrength(1);
        }

        //右侧区域
        GUI.DrawTexture(rightRects[0],rightTextures[0]);
        // The clock shows the device's local time in 24-hour form.
        GUI.Label(rightRects[0],DateTime.Now.ToString("HH:mm"),CommonText.str20middleStyles[0]);     //显示当前时间
        // RepeatButton returns true only while it is held, so the time tip panel is visible only
        // during the press, and it is drawn before the slot icon below.
        if (GUI.RepeatButton(rightRects[2],"",CommonStyle.circleEmptyButtonStyle)){
            Graphics.DrawTextureWithPixBorder(rightRects[25],rightTextures[17],10);
            MyGUI.Label(rightRects[26],string.Format(S._("{0}\n------------------\nTips：每个整点野外将有精英出没,黄昏和夜晚变异宠物更是横行！"),TimeManager.LeftTimeInfo),CommonText.str16upperleftStyles[0]);
        }
        // Each time slot gets its own icon; any slot not listed leaves the button without an icon.
        switch (TimeManager.CurrentTimeSlot){
            case WeatherState.TimeSlot.DayTime:
                GUI.DrawTexture(rightRects[2],rightTextures[6]);
                break;
            case WeatherState.TimeSlot.Dusk:
                GUI.DrawTexture(rightRects[2],rightTextures[7]);
                break;
            case WeatherState.TimeSlot.Evening:
                GUI.DrawTexture(rightRects[2],rightTextures[5]);
                break;
            default:
                break;
        }
        if (PlayerManager.player.iLevel >= 25 && PlayerManager.player.iLevel <= 30) {
            // Levels 25 to 30 inclusive get an animated frame whose frame index advances 80 per
            // second of Time.time.
            Graphics.DrawFrameTexture(rightRects[2],CommonTexture2.frameTex,8,8,(int)(Time.time*80),Graphics.addtiveTextureMaterial);
        }

        // 聊天界面        
        ChatMiniGUI.Instance.Draw();                        // 聊天

        // rank
        if (BossRank.rank_list.Count>0) {
            // The rank panel appears only while the list has entries.
            BossRank.DrawRank();
        }

        // 动作气泡
        ChatBubbleGUI.Instance.Draw();

        // The collect bar is advanced and drawn here, near the end of Draw, so it is painted over
        // the HUD; its callback therefore fires only while Draw runs past the early returns.
        ShowCollectBar();

		Graphics.DrawCameraRotateGuid();

        Graphics.DrawFlyString();
    }

    // 设置集气器
    public void StartCollectBar(float time,string tips, VoidDelegate call_back) {
        // A new event replaces any running one, and the earlier callback is dropped without being
        // called.
        collect_bar_event = new CollectBarEvent();
        collect_bar_event.start_time = Time.time;
        collect_bar_event.totel_time = time;
        collect_bar_event.tips = tips;
        collect_bar_event.OnEventDone = call_back;
    }

    // 中断集气
    public void StopCollectBar() {
        // Cancelling just drops the event, so its OnEventDone is never called.
        collect_bar_event = null;
    }
    
    // 显示集气条
    public void ShowCollectBar() {
        if (collect_bar_event) {
            // Progress is elapsed time over total time, capped at 1; for example, a start at 10.0
            // with total 4 gives 0.5 at 12.0 and 1 from 14.0 on.
            float percent = Mathf.Min((Time.time - collect_bar_event.start_time) / collect_bar_event.totel_time,1f);
            // Reaching exactly 1 is guaranteed by the Min cap, so the callback runs once and the
            // event is then cleared, which stops it from firing on later frames.
            if (percent == 1.0f) {
                if (collect_bar_event.OnEventDone != null) {
                    collect_bar_event.OnEventDone();
                }
                collect_bar_event =null;
            } else {
                MyGUI.Label(collectBarTipsRect,collect_bar_event.tips,CommonText.str24middleStyles[0]);

                GUI.DrawTexture(collectBarRect,collectBarBG);
                GUI.BeginGroup(new Rect(collectBarRect.x,collectBarRect.y,collectBarRect.width*percent,collectBarRect.height));
                GUI.DrawTexture(new Rect(0,0,collectBarRect.width,collectBarRect.height),collectBar);
                GUI.EndGroup();
            }
        }
    }

    // 更新按钮显示
    public void UpdateDynBtns() {
        // A non-empty welfare description other than "~" selects type 1. Otherwise the first card
        // not yet owned is chosen, 2 before 3, and if both are owned dynType keeps its previous
        // value.
        string info = Control.fightGUI.GetModuleDetailDes(BtnFunc.fuli);
        if (!info.Equals("~") && !info.Equals(string.Empty)) {
            dynType = 1;
        } else {
            if (!hasYouhuika) {
                dynType = 2;
            } else if (!hasTouzika) {
                dynType = 3;
            }
        }
    }

    /** 绘制boss血量 */
    public void DrawBossHP(DomeUnitCore boss){

        // Nothing is drawn while the HUD is hidden, or when there is no boss, it has no combat
        // part, or it is dead.
        if (!gdata.isShow || boss == null || boss.CombatPart==null || boss.IsDead) {
            return;
        }
         
        MyGUI.Label(otherRects[5],string.Format("Lv.{0} {1}",boss.iLevel,boss.strName),CommonText.str22middleStyles[0]);
        
        //所有血量的1/3等于一个级别
        float totleOneLength = (float)boss.CombatPart.iMaxHp/3;
        float totleTwoLength = totleOneLength * 2;
        float totelLength = totleOneLength * 3;
        
        GUI.DrawTexture(otherRects[3],otherTextures[3]);
        if (boss.CombatPart.iCurrHp > totleOneLength){
            GUI.DrawTexture(otherRects[4],otherTextures[7]);
        } else if (boss.CombatPart.iCurrHp > 0){
            // The bottom layer is full above one third; below that, its fill is current HP over
            // one third. For example, with max 300 and current 50: 1 - ((250 - 200) / 100) = 0.5.
            float percent_1 = 1.0f - ((float)(boss.CombatPart.iMaxHp-boss.CombatPart.iCurrHp) - totleTwoLength)/(totleOneLength);
            GUI.BeginGroup(new Rect(otherRects[4].x,otherRects[4].y,otherRects[4].width*percent_1,otherRects[4].height));
            GUI.DrawTexture(new Rect(0,0,otherRects[4].width,otherRects[4].height),otherTextures[7]);
            GUI.EndGroup();
        }

        if (boss.CombatPart.iCurrHp > totleTwoLength){
            GUI.DrawTexture(otherRects[4],otherTextures[6]);
        } else if (boss.CombatPart.iCurrHp > totleOneLength){
            // The middle layer fills between one and two thirds; with max 300 and current 150: 1 -
            // ((150 - 100) / 100) = 0.5.
            float percent_1 = 1.0f - ((float)(boss.CombatPart.iMaxHp-boss.CombatPart.iCurrHp) - totleOneLength)/(totleOneLength);
            GUI.BeginGroup(new Rect(otherRects[4].x,otherRects[4].y,otherRects[4].width*percent_1,otherRects[4].height));
            GUI.DrawTexture(new Rect(0,0,otherRects[4].width,otherRects[4].height),otherTextures[6]);
            GUI.EndGroup();
        }
        
        // The top layer is full only at or above max HP; with max 300 and current 250 it fills 1 -
        // (50 / 100) = 0.5, drawn over the full lower layers.
        if (boss.CombatPart.iCurrHp >= boss.CombatPart.iMaxHp){
            GUI.DrawTexture(otherRects[4],otherTextures[4]);
        } else if (boss.CombatPart.iCurrHp > totleTwoLength){
            float percent_1 = 1.0f - ((float)(boss.CombatPart.iMaxHp-boss.CombatPart.iCurrHp))/(totleOneLength);
            GUI.BeginGroup(new Rect(otherRects[4].x,otherRects[4].y,otherRects[4].width*percent_1,otherRects[4].height));
            GUI.DrawTexture(new Rect(0,0,otherRects[4].width,otherRects[4].height),otherTextures[4]);
            GUI.EndGroup();
        }        
    }
    #region 隐藏函数
    /// <summary>
    /// Draws a two-line info box on the right panel, used by the guild scene cases in Draw.
    /// </summary>
    private void DrawBattleInfo (string info1,string info2) {
        GUI.DrawTexture(rightRects[22], rightTextures[14]);
        MyGUI.Label(rightRects[23], info1, CommonText.str18leftStyles[0]);
        MyGUI.Label(rightRects[24], info2, CommonText.str18leftStyles[0]);
    }

    /// <summary>
    /// Draws the challenge timer box under the minimap, using rightRects[6].
    /// </summary>
    private void DrawFubenTime1(string info){
        GUI.DrawTexture(rightRects[6],rightTextures[9]);
        MyGUI.Label(rightRects[6],info,CommonText.str18middleStyles[0]);    //副本挑战时间
    }

    /// <summary>
    /// Draws the fight time box in otherRects[6] and reuses the same background texture as the
    /// challenge timer.
    /// </summary>
    private void DrawFubenTime2(string info){
        GUI.DrawTexture(otherRects[6],rightTextures[9]);
        MyGUI.Label(otherRects[6],info,CommonText.str18middleStyles[0]);    //副本剩余时间
    }

    // 敌方队伍信息
    private void DrawEnemyTeamInfo(List<DomeUnitCore> team) {
        // Each row is offset by the list index times leftRects[35].height, not by the count of
        // drawn rows, so skipped entries (null or the local player) leave empty slots.
        for (int i=0; i<team.Count; i++) {
            if (team[i]==null) {
                continue;
            }
            if (team[i].iRealId==SceneManager.sceneCore.LocalPlayerId) {
                continue;
            }
            GUI.DrawTexture(new Rect(rightRects[15].x, rightRects[15].y +i*leftRects[35].height,rightRects[15].width,rightRects[15].height),rightTextures[11]);               //队伍成员外框
            GUI.Label(new Rect(rightRects[18].x, rightRects[18].y+i*leftRects[35].height, rightRects[18].width, rightRects[18].height),string.Format("LV{0} {1}",team[i].iLevel,team[i].strName),CommonText.str16middleStyles[0]);
            GUI.DrawTexture(new Rect(rightRects[13].x,rightRects[13].y+i*leftRects[35].height,rightRects[13].width,rightRects[13].height),leftTextures[27]);               //头像框底
            GUI.DrawTexture(new Rect(rightRects[14].x,rightRects[14].y+i*leftRects[35].height,rightRects[14].width,rightRects[14].height),CommonIcon.ProfessorIcon[team[i].bProfession]);
            // Units with no combat part still get a frame, name and profession icon, but no bars.
            if (team[i].CombatPart==null) {
                continue;
            }
            // The positive maxima guard the fill division; for example, 40 of 80 HP fills half of
            // rightRects[16].
            if (team[i].CombatPart.iMaxHp>0) {
                GUI.BeginGroup(new Rect(rightRects[16].x,rightRects[16].y+(i)*leftRects[35].height,((float)team[i].CombatPart.iCurrHp/(float)team[i].CombatPart.iMaxHp)*rightRects[16].width,rightRects[16].height));
                GUI.DrawTexture(new Rect(0,0,rightRects[16].width,rightRects[16].height),rightTextures[12]);
                GUI.EndGroup();
            }
            if (team[i].CombatPart.iMaxEnergy>0) {
                GUI.BeginGroup(new Rect(rightRects[17].x,rightRects[17].y+(i)*leftRects[35].height,((float)team[i].CombatPart.iCurrEnergy/(float)team[i].CombatPart.iMaxEnergy)*rightRects[17].width,rightRects[17].height));
                GUI.DrawTexture(new Rect(0,0,rightRects[17].width,rightRects[17].height),rightTextures[13]);
                GUI.EndGroup();
            }
        }
    }

    // 我方队伍信息
    private void DrawTeamInfo(List<DomeUnitCore> team) {
        // Unlike the enemy version, this one accepts a null list and draws nothing.
        if (team==null) {
            return;
        }
        // Rows are stepped by leftRects[46].height and indexed by the list position, so skipping
        // the local player leaves a gap at that slot.
        for (int i=0; i<team.Count; i++) {
            if (team[i]==null) {
                continue;
            }
            if (team[i].iRealId==SceneManager.sceneCore.LocalPlayerId) {
                continue;
            }
            GUI.DrawTexture(new Rect(leftRects[42].x, leftRects[42].y +i*leftRects[46].height,leftRects[42].width,leftRects[42].height),leftTextures[28]);                                   //队伍成员外框
            GUI.Label(new Rect(leftRects[45].x, leftRects[45].y+i*leftRects[46].height, leftRects[45].width, leftRects[45].height),string.Format("LV{0} {1}",team[i].iLevel,team[i].strName),CommonText.str16middleStyles[0]);
            GUI.DrawTexture(new Rect(leftRects[40].x,leftRects[40].y+i*leftRects[46].height,leftRects[40].width,leftRects[40].height),leftTextures[27]);                         //头像框底
            GUI.DrawTexture(new Rect(leftRects[41].x,leftRects[41].y+i*leftRects[46].height,leftRects[41].width,leftRects[41].height),CommonIcon.ProfessorIcon[team[i].bProfession]);
            // Bars are skipped for units with no combat part, and each bar is drawn only when its
            // maximum is positive, which keeps the fill fraction from dividing by zero.
            if (team[i].CombatPart==null) {
                continue;
            }
            if (team[i].CombatPart.iMaxHp>0) {
                GUI.BeginGroup(new Rect(leftRects[43].x,leftRects[43].y+(i)*leftRects[46].height,((float)team[i].CombatPart.iCurrHp/(float)team[i].CombatPart.iMaxHp)*leftRects[43].width,leftRects[43].height));
                GUI.DrawTexture(new Rect(0,0,leftRects[43].width,leftRects[43].height),leftTextures[20]);
                GUI.EndGroup();
            }
            if (team[i].CombatPart.iMaxEnergy>0) {
                GUI.BeginGroup(new Rect(leftRects[44].x,leftRects[44].y+(i)*leftRects[46].height,((float)team[i].CombatPart.iCurrEnergy/(float)team[i].CombatPart.iMaxEnergy)*leftRects[44].width,leftRects[44].height));
                GUI.DrawTexture(new Rect(0,0,leftRects[44].width,leftRects[44].height),leftTextures[21]);
                GUI.EndGroup();
            }
        }
    }
    #endregion
}
