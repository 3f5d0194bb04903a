/*
 * Init builds everything FightGUI draws with: a GuiData descriptor, a tips style, texture arrays
 * loaded through Resource.LoadUI, rect arrays, button styles, a slider, the attack buttons with
 * their skill marks, and a battle-number display. Most rects copy x and y from anchor fields
 * (topLeft_*, topRight_*, bottomRight_*, bottom_*) and multiply a fixed design size by
 * Utils.fightGUIScale, so those anchors and scales must be set before Init runs. The order of
 * steps matters: styles, buttons, the slider and BattleNumberMsg read textures and rects filled
 * earlier in this method. Screen size is read once here, so later resolution changes do not reach
 * these rects.
 */
using UnityEngine;

public partial class FightGUI : MonoBehaviour
{
	/// <summary>
	/// Every field it touches is reassigned from scratch, so calling it again rebuilds all arrays
	/// and objects rather than updating them.
	/// </summary>
	private void Init()
	{		
		// A fresh GuiData starts hidden at offset (0,0); the slider rect further down adds gdata.x
		// and gdata.y, which are still zero at that point.
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.x = 0.0f;
		gdata.y = 0.0f;
		// The id ties this descriptor to the FightGUI entry in GUIDef.
		gdata.id = GUIDef.GUI_FightGUI;
		
		// The tips band spans the full screen width, but its height is scaled by Utils.scaleY
		// rather than fightGUIScale. For example, with scaleY 1.5 it is 277.5 pixels tall.
		tipsRect = new Rect(0.0f, 0.0f, Screen.width, 185*Utils.scaleY);
		tipsStyle = new GUIStyle();
		// Rich text lets tip strings carry markup such as colour tags, and word wrap plus
		// MiddleCenter keeps long tips centred inside tipsRect.
		tipsStyle.richText = true;
		tipsStyle.wordWrap = true;
		tipsStyle.alignment = TextAnchor.MiddleCenter;
		tipsStyle.normal.textColor = Color.white;
		tipsStyle.font = CommonFont.commonFont;
		tipsStyle.fontSize = CommonFont.Size22;
		
		//Textures
		leftTextures = new Texture2D[47];
		// leftTextures holds 47 entries, filled slot by slot. Drawing code reaches them only by
		// index, so moving a load to another slot changes what appears on screen.
		leftTextures[0] = Resource.LoadUI ("ui_anniu4_up", typeof(Texture2D));
		leftTextures[1] = Resource.LoadUI ("ui_zhujiemian_dengjikuang", typeof(Texture2D));
		leftTextures[2] = Resource.LoadUI ("ui_zhandoujiemian_zhandoulidiban", typeof(Texture2D));
		leftTextures[3] = Resource.LoadUI ("ui_zhanli", typeof(Texture2D));
		leftTextures[4] = Resource.LoadUI ("ui_zhujiemian_tilikuang", typeof(Texture2D));
		leftTextures[5] = Resource.LoadUI ("ui_zhujiemian_tilizhi", typeof(Texture2D));
		leftTextures[6] = Resource.LoadUI ("ui_zhujiemian_tili", typeof(Texture2D));
		leftTextures[7] = Resource.LoadUI ("ui_zhandoujiemian_HP", typeof(Texture2D));
		leftTextures[8] = Resource.LoadUI ("ui_zhandoujiemian_landi", typeof(Texture2D));
		leftTextures[9] = Resource.LoadUI ("ui_zhandoujiemian_MP", typeof(Texture2D));
		leftTextures[10] = Resource.LoadUI ("ui_zhujiemian_zuoqi_shang", typeof(Texture2D));
		leftTextures[11] = Resource.LoadUI ("ui_zhujiemian_chongwu2", typeof(Texture2D));
		leftTextures[12] = Resource.LoadUI ("ui_zhujiemian_chonwujinyandi", typeof(Texture2D));
		leftTextures[13] = Resource.LoadUI ("ui_zhujiemian_chonwuxuelian", typeof(Texture2D));
		leftTextures[14] = Resource.LoadUI ("ui_zhujiemian_chonwulanlian", typeof(Texture2D));
		leftTextures[15] = Resource.LoadUI ("ui_zhujiemian_renwuditu", typeof(Texture2D));
		leftTextures[16] = Resource.LoadUI ("ui_zhujiemian_1", typeof(Texture2D));
		leftTextures[17] = Resource.LoadUI ("ui_zhujiemian_zudui", typeof(Texture2D));
		leftTextures[18] = Resource.LoadUI ("ui_haoyoutouxiang2", typeof(Texture2D));
		leftTextures[19] = Resource.LoadUI ("ui_haoyouxuetiaokuang", typeof(Texture2D));
		leftTextures[20] = Resource.LoadUI ("ui_zhandoujiemian_zudui_HP", typeof(Texture2D));
		leftTextures[21] = Resource.LoadUI ("ui_zhandoujiemian_zudui_MP", typeof(Texture2D));
		leftTextures[22] = Resource.LoadUI ("ui_jiaruduiwu", typeof(Texture2D));
		leftTextures[23] = Resource.LoadUI ("ui_chuanjianduiwu", typeof(Texture2D));
		leftTextures[24] = Resource.LoadUI ("ui_zhujiemian_suohuikuang", typeof(Texture2D));
		leftTextures[25] = Resource.LoadUI ("ui_zhujiemian_renwusuohui", typeof(Texture2D));
		leftTextures[26] = Resource.LoadUI ("ui_zhujiemian_renwusuohui2", typeof(Texture2D));
		leftTextures[27] = Resource.LoadUI ("ui_pvp_touxiang", typeof(Texture2D));
		leftTextures[28] = Resource.LoadUI ("ui_pvp_xuetiaodiban", typeof(Texture2D));
		leftTextures[29] = Resource.LoadUI ("ui_zhujiemian_duiyouxuetiao", typeof(Texture2D));
		leftTextures[30] = Resource.LoadUI ("ui_zhujiemian_duiyoulantiao", typeof(Texture2D));
		leftTextures[31] = Resource.LoadUI ("ui_gvg_dadiban", typeof(Texture2D));
		leftTextures[32] = Resource.LoadUI ("ui_gvg_xuetiaodiban", typeof(Texture2D));
		leftTextures[33] = Resource.LoadUI ("ui_zhujiemian_xuanzhongkuang", typeof(Texture2D));
		leftTextures[34] = Resource.LoadUI ("ui_zhujiemian_weixuanzhongkuang", typeof(Texture2D));
		leftTextures[35] = Resource.LoadUI ("ui_zhujiemian_xuanzhong", typeof(Texture2D));
		leftTextures[36] = Resource.LoadUI ("ui_zhujiemian_zuoqi_xia", typeof(Texture2D));
		leftTextures[37] = Resource.LoadUI ("ui_zhujiemian_chonwu2", typeof(Texture2D));
		leftTextures[38] = Resource.LoadUI ("ui_zhujiemian_renwudikuang", typeof(Texture2D));
		leftTextures[39] = Resource.LoadUI ("ui_zhujiemian_renwudikuang_texiao", typeof(Texture2D));
		leftTextures[40] = Resource.LoadUI ("ui_guodu_shang", typeof(Texture2D));
		leftTextures[41] = Resource.LoadUI ("ui_guodu", typeof(Texture2D));
		leftTextures[42] = Resource.LoadUI ("ui_zhujiemian_xuanzhuandikuang", typeof(Texture2D));
		leftTextures[43] = Resource.LoadUI ("ui_zhujiemian_xuanzhuan", typeof(Texture2D));
		leftTextures[44] = Resource.LoadUI ("ui_gvg_youjunxuetiao", typeof(Texture2D));
		leftTextures[45] = Resource.LoadUI ("ui_gvg_dijunxuetiao", typeof(Texture2D));
		leftTextures[46] = Resource.LoadUI ("ui_haoyoutouxiang", typeof(Texture2D));
			
		rightTextures = new Texture2D[18];
		// rightTextures holds 18 entries, indices 0 to 17, addressed by position in the same way
		// as leftTextures.
		rightTextures[0] = Resource.LoadUI ("ui_zhujiemian_shijian_baikuang", typeof(Texture2D));
		rightTextures[1] = Resource.LoadUI ("ui_zhujiemian_shijian_wanluowu", typeof(Texture2D));
		rightTextures[2] = Resource.LoadUI ("ui_zhujiemian_shijian_wanluocha", typeof(Texture2D));
		rightTextures[3] = Resource.LoadUI ("ui_zhujiemian_shijian_wanluolian", typeof(Texture2D));
		rightTextures[4] = Resource.LoadUI ("ui_zhujiemian_shijian_wanluo", typeof(Texture2D));
		rightTextures[5] = Resource.LoadUI ("ui_zhujiemian_shijian_yewan", typeof(Texture2D));
		rightTextures[6] = Resource.LoadUI ("ui_zhujiemian_shijian_baitian", typeof(Texture2D));
		rightTextures[7] = Resource.LoadUI ("ui_zhujiemian_shijian_huanghun", typeof(Texture2D));
		rightTextures[8] = Resource.LoadUI ("ui_zhujiemian_ditudiban", typeof(Texture2D));
		rightTextures[9] = Resource.LoadUI ("ui_zhandoujiemian_shijiandi", typeof(Texture2D));
		rightTextures[10] = Resource.LoadUI ("ui_pvp_touxiang", typeof(Texture2D));
		rightTextures[11] = Resource.LoadUI ("ui_pvp_difangdiban", typeof(Texture2D));
		rightTextures[12] = Resource.LoadUI ("ui_pvp_difangxuetiao", typeof(Texture2D));
		rightTextures[13] = Resource.LoadUI ("ui_pvp_difanglantiao", typeof(Texture2D));
		rightTextures[14] = Resource.LoadUI ("ui_gve_shuliang", typeof(Texture2D));
		rightTextures[15] = Resource.LoadUI ("ui_texiao_kai", typeof(Texture2D));
		rightTextures[16] = Resource.LoadUI ("ui_texiao_guan", typeof(Texture2D));
		rightTextures[17] = Resource.LoadUI ("ui_ditu32", typeof(Texture2D));
		
		otherTextures = new Texture2D[12];
		// otherTextures holds 12 entries. Slot 5 is handed to BattleNumberMsg at the end of Init,
		// so it must be loaded before that call.
		otherTextures[0] = Resource.LoadUI ("ui_zoumadeng", typeof(Texture2D));
		otherTextures[1] = Resource.LoadUI ("ui_zhujiemian_jinyantiaodi", typeof(Texture2D));
		otherTextures[2] = Resource.LoadUI ("ui_zhujiemian_jingyanzhi", typeof(Texture2D));
		otherTextures[3] = Resource.LoadUI ("ui_boss_dikuang", typeof(Texture2D));
		otherTextures[4] = Resource.LoadUI ("ui_boss_xuetiao_1", typeof(Texture2D));
		otherTextures[5] = Resource.LoadUI ("ui_lianji", typeof(Texture2D));
		otherTextures[6] = Resource.LoadUI ("ui_boss_xuetiao_2", typeof(Texture2D));		
		otherTextures[7] = Resource.LoadUI ("ui_boss_xuetiao_3", typeof(Texture2D));
		otherTextures[8] = Resource.LoadUI ("ui_zhandoujiemian_guaji_guangxiao", typeof(Texture2D));
		otherTextures[9] = Resource.LoadUI ("ui_zhujiemian_liaotian", typeof(Texture2D));
		otherTextures[10] = Resource.LoadUI ("ui_jineng_fanguang", typeof(Texture2D));
		otherTextures[11] = Resource.LoadUI ("ui_zhujiemian_anniu71", typeof(Texture2D));

		//left rects
		leftRects = new Rect[73];
		// leftRects holds 73 entries. Each takes its position from an anchor field and its size
		// from design pixels times fightGUIScale. For example, with fightGUIScale 0.5, entry 0 is
		// 58 by 55.5 pixels at topLeft_1.
		leftRects[0] = new Rect(topLeft_1.x, topLeft_1.y, 116*Utils.fightGUIScale, 111*Utils.fightGUIScale);	//头像
		leftRects[1] = new Rect(topLeft_1_1.x, topLeft_1_1.y, 148*Utils.fightGUIScale, 144*Utils.fightGUIScale);	//头像
		leftRects[2] = new Rect(topLeft_9.x, topLeft_9.y, 37*Utils.fightGUIScale, 37*Utils.fightGUIScale);			//头像框
		leftRects[3] = new Rect(topLeft_6.x, topLeft_6.y, 132*Utils.fightGUIScale, 28*Utils.fightGUIScale);			//血条	
		leftRects[4] = new Rect(topLeft_7.x, topLeft_7.y, 42*Utils.fightGUIScale, 24*Utils.fightGUIScale);			//玩家等级
		leftRects[5] = new Rect(topLeft_8.x, topLeft_8.y, 12*Utils.fightGUIScale, 17*Utils.fightGUIScale);			//转数
		leftRects[6] = new Rect(topLeft_2.x, topLeft_2.y, 142*Utils.fightGUIScale, 32*Utils.fightGUIScale);			//DetailHP
		leftRects[7] = new Rect(topLeft_3.x, topLeft_3.y, 134*Utils.fightGUIScale, 20*Utils.fightGUIScale);			//DetailMP
		leftRects[8] = new Rect(topLeft_4.x, topLeft_4.y, 16*Utils.fightGUIScale, 20*Utils.fightGUIScale);
		leftRects[9] = new Rect(topLeft_5.x, topLeft_5.y, 30*Utils.fightGUIScale, 30*Utils.fightGUIScale);
	
		// Entries 10 to 12 use the sub-anchors topLeft_5_1 to topLeft_5_3 and have bar-like sizes,
		// wide and only 16 to 21 pixels high.
		leftRects[10] = new Rect(topLeft_5_1.x, topLeft_5_1.y, 133*Utils.fightGUIScale, 21*Utils.fightGUIScale);	//坐骑血量
		leftRects[11] = new Rect(topLeft_5_2.x, topLeft_5_2.y, 136*Utils.fightGUIScale, 20*Utils.fightGUIScale);	//宠物血量
		leftRects[12] = new Rect(topLeft_5_3.x, topLeft_5_3.y, 129*Utils.fightGUIScale, 16*Utils.fightGUIScale);	//宠物经验
		
		leftRects[13] = new Rect(topLeft_10.x, topLeft_10.y, 54*Utils.fightGUIScale, 54*Utils.fightGUIScale);		//坐骑
		leftRects[14] = new Rect(topLeft_11.x, topLeft_11.y, 54*Utils.fightGUIScale, 54*Utils.fightGUIScale);		//宠物
		
		leftRects[15] = new Rect(topLeft_12.x, topLeft_12.y, 75*Utils.fightGUIScale, 25*Utils.fightGUIScale);		//坐骑等级
		leftRects[16] = new Rect(topLeft_13.x, topLeft_13.y, 52*Utils.fightGUIScale, 5*Utils.fightGUIScale);		//宠物血量
		leftRects[17] = new Rect(topLeft_14.x, topLeft_14.y, 52*Utils.fightGUIScale, 5*Utils.fightGUIScale);		//宠物经验
		
		// At 297 by 244 design pixels, entry 18 is one of the largest left-side rects.
		leftRects[18] = new Rect(topLeft_19.x, topLeft_19.y, 297*Utils.fightGUIScale, 244*Utils.fightGUIScale);		//宝箱
		leftRects[19] = new Rect(topLeft_20.x, topLeft_20.y, 137*Utils.fightGUIScale, 47*Utils.fightGUIScale);		//伙伴血量
		leftRects[20] = new Rect(topLeft_21.x, topLeft_21.y, 137*Utils.fightGUIScale, 47*Utils.fightGUIScale);		//伙伴魔法值
	
		leftRects[21] = new Rect(topLeft_22.x, topLeft_22.y, 23*Utils.fightGUIScale, 28*Utils.fightGUIScale);		
		leftRects[22] = new Rect(topLeft_23.x, topLeft_23.y, 25*Utils.fightGUIScale, 28*Utils.fightGUIScale);
	
		// Entries 23 to 25 split one PVP row: a 260-wide frame, a 195-wide bar and a 59-wide level
		// area, each 20 high.
		leftRects[23] = new Rect(topLeft_26.x, topLeft_26.y, 260*Utils.fightGUIScale, 20*Utils.fightGUIScale);		//pvp 1v1
		leftRects[24] = new Rect(topLeft_27.x, topLeft_27.y, 195*Utils.fightGUIScale, 20*Utils.fightGUIScale);		//pvp 血条
		leftRects[25] = new Rect(topLeft_28.x, topLeft_28.y, 59*Utils.fightGUIScale, 20*Utils.fightGUIScale);		//pvp 等级

		leftRects[26] = new Rect(topLeft_29.x, topLeft_29.y, 282*Utils.fightGUIScale, 63*Utils.fightGUIScale);		//GVG头像
		leftRects[27] = new Rect(topLeft_30.x, topLeft_30.y, 78*Utils.fightGUIScale, 76*Utils.fightGUIScale);		//GVG头像框
		leftRects[28] = new Rect(topLeft_31.x, topLeft_31.y, 282*Utils.fightGUIScale, 63*Utils.fightGUIScale);		//GVG头像框
		
		leftRects[29] = new Rect(topLeft_32.x, topLeft_32.y, 147*Utils.fightGUIScale, 12*Utils.fightGUIScale);		//GVG血条
		leftRects[30] = new Rect(topLeft_33.x, topLeft_33.y, 156*Utils.fightGUIScale, 11*Utils.fightGUIScale);		//GVG蓝条
	
		leftRects[31] = new Rect(topLeft_34.x, topLeft_34.y, 148*Utils.fightGUIScale, 16*Utils.fightGUIScale);		//GVG 大地图血条
		leftRects[32] = new Rect(topLeft_35.x, topLeft_35.y, 25*Utils.fightGUIScale, 28*Utils.fightGUIScale);		//GVG 大地图血条头像
		
		leftRects[33] = new Rect(topLeft_36.x, topLeft_36.y, 52*Utils.fightGUIScale, 18*Utils.fightGUIScale);		//队伍人数
		
		leftRects[34] = new Rect(topLeft_25.x, topLeft_25.y, 282*Utils.fightGUIScale, 63*Utils.fightGUIScale);		//PVP地图头像框
		// Entry 35 has the same anchor and size as entry 34, so both slots start out holding
		// identical rects.
		leftRects[35] = new Rect(topLeft_25.x, topLeft_25.y, 282*Utils.fightGUIScale, 63*Utils.fightGUIScale);
	
		// Entries 36 to 39 share one 42 by 72 size, but their anchors are not in numeric order
		// (15, 17, 18, 16), so slot order does not follow anchor order.
		leftRects[36] = new Rect(topLeft_15.x, topLeft_15.y, 42*Utils.fightGUIScale, 72*Utils.fightGUIScale);		// menu 1
		leftRects[37] = new Rect(topLeft_17.x, topLeft_17.y, 42*Utils.fightGUIScale, 72*Utils.fightGUIScale);
		leftRects[38] = new Rect(topLeft_18.x, topLeft_18.y, 42*Utils.fightGUIScale, 72*Utils.fightGUIScale);
		leftRects[39] = new Rect(topLeft_16.x, topLeft_16.y, 42*Utils.fightGUIScale, 72*Utils.fightGUIScale);
		leftRects[40] = new Rect(topLeft_38.x, topLeft_38.y, 59*Utils.fightGUIScale, 59*Utils.fightGUIScale);
		leftRects[41] = new Rect(topLeft_39.x, topLeft_39.y, 78*Utils.fightGUIScale, 76*Utils.fightGUIScale);
		leftRects[42] = new Rect(topLeft_37.x, topLeft_37.y, 176*Utils.fightGUIScale, 54*Utils.fightGUIScale);
		leftRects[43] = new Rect(topLeft_40.x, topLeft_40.y, 147*Utils.fightGUIScale, 12*Utils.fightGUIScale);		//宠物vs怪物
		leftRects[44] = new Rect(topLeft_41.x, topLeft_41.y, 156*Utils.fightGUIScale, 11*Utils.fightGUIScale);
		leftRects[45] = new Rect(topLeft_42.x, topLeft_42.y, 142*Utils.fightGUIScale, 18*Utils.fightGUIScale);
	
		leftRects[46] = new Rect(topLeft_43.x, topLeft_43.y, 205*Utils.fightGUIScale, 70*Utils.fightGUIScale);		//任务信息
		
		leftRects[47] = new Rect(topLeft_44.x, topLeft_44.y, 271*Utils.fightGUIScale, 238*Utils.fightGUIScale);		//选择框
		leftRects[48] = new Rect(topLeft_46.x, topLeft_46.y, 238*Utils.fightGUIScale, 18*Utils.fightGUIScale);		
	
		leftRects[49] = new Rect(topLeft_45.x, topLeft_45.y, 81*Utils.fightGUIScale, 21*Utils.fightGUIScale);		//按钮
		leftRects[50] = new Rect(topLeft_47.x, topLeft_47.y, 85*Utils.fightGUIScale, 25*Utils.fightGUIScale);		//聊天窗口按钮
	
		leftRects[51] = new Rect(topLeft_24.x, topLeft_24.y, 282*Utils.fightGUIScale, 175*Utils.fightGUIScale); //底板
		
		leftRects[52] = new Rect(topLeft_48.x, topLeft_48.y, 30*Utils.fightGUIScale, 30*Utils.fightGUIScale);		//图标背景

		leftRects[53] = new Rect(topLeft_49.x, topLeft_49.y, 282*Utils.fightGUIScale, 60*Utils.fightGUIScale);		//玩家头像
		leftRects[54] = new Rect(topLeft_50.x, topLeft_50.y, 282*Utils.fightGUIScale, 60*Utils.fightGUIScale);
		// Entries 55 and 56 sit in the left array but take bottomRight anchors. Where a rect
		// appears comes only from its anchor, not from which array holds it.
		leftRects[55] = new Rect(bottomRight_1.x, bottomRight_1.y, 102*Utils.fightGUIScale, 102*Utils.fightGUIScale);		//至强怪物头像
		leftRects[56] = new Rect(bottomRight_2.x, bottomRight_2.y, 102*Utils.fightGUIScale, 102*Utils.fightGUIScale);		//至强怪物头像框
		
		leftRects[57] = new Rect(topLeft_51.x, topLeft_51.y, 100*Utils.fightGUIScale, 18*Utils.fightGUIScale);			//伙伴经验刻度
		
		// Entries 58 and 59 use the sub-anchors topLeft_36_1 and topLeft_36_2.
		leftRects[58] = new Rect(topLeft_36_1.x, topLeft_36_1.y, 174*Utils.fightGUIScale, 29*Utils.fightGUIScale);
		leftRects[59] = new Rect(topLeft_36_2.x, topLeft_36_2.y, 127*Utils.fightGUIScale, 29*Utils.fightGUIScale);
		leftRects[60] = new Rect(topLeft_52.x, topLeft_52.y, 196*Utils.fightGUIScale, 260*Utils.fightGUIScale);
		leftRects[61] = new Rect(topLeft_53.x, topLeft_53.y, 181*Utils.fightGUIScale, 238*Utils.fightGUIScale);
		leftRects[62] = new Rect(topLeft_54.x, topLeft_54.y, 135*Utils.fightGUIScale, 20*Utils.fightGUIScale);
		leftRects[63] = new Rect(topLeft_55.x, topLeft_55.y, 120*Utils.fightGUIScale, 16*Utils.fightGUIScale);
		leftRects[64] = new Rect(topLeft_56.x, topLeft_56.y, 50*Utils.fightGUIScale, 16*Utils.fightGUIScale);
		leftRects[65] = new Rect(topLeft_57.x, topLeft_57.y, 99*Utils.fightGUIScale, 16*Utils.fightGUIScale);
		leftRects[66] = new Rect(topLeft_58.x, topLeft_58.y, 50*Utils.fightGUIScale, 16*Utils.fightGUIScale);
		// Entry 67 reuses the topLeft_55 anchor of entry 63 with a larger 133 by 19 size, so the
		// two rects start at the same corner.
		leftRects[67] = new Rect(topLeft_55.x, topLeft_55.y, 133*Utils.fightGUIScale, 19*Utils.fightGUIScale);
		// Entries 68 and 69 also share one anchor and differ only in width, 24 against 27.
		leftRects[68] = new Rect(topLeft_59.x, topLeft_59.y, 24*Utils.fightGUIScale, 24*Utils.fightGUIScale);
		leftRects[69] = new Rect(topLeft_59.x, topLeft_59.y, 27*Utils.fightGUIScale, 24*Utils.fightGUIScale);
		// Entries 70 to 72 use the secondary anchors topLeft_22_1, topLeft_23_1 and topLeft_14_1.
		leftRects[70] = new Rect(topLeft_22_1.x, topLeft_22_1.y, 89*Utils.fightGUIScale, 22*Utils.fightGUIScale);
		leftRects[71] = new Rect(topLeft_23_1.x, topLeft_23_1.y, 89*Utils.fightGUIScale, 22*Utils.fightGUIScale);
		leftRects[72] = new Rect(topLeft_14_1.x, topLeft_14_1.y, 50*Utils.fightGUIScale, 14*Utils.fightGUIScale);	
		//right rects
		rightRects = new Rect[28];
		// rightRects holds 28 entries using the topRight anchors. They are not numbered in step
		// with their slots; for example, slot 0 uses topRight_2 and slot 1 uses topRight_1.
		rightRects[0] = new Rect(topRight_2.x, topRight_2.y, 91*Utils.fightGUIScale, 28*Utils.fightGUIScale);
		rightRects[1] = new Rect(topRight_1.x, topRight_1.y, 38*Utils.fightGUIScale, 27*Utils.fightGUIScale);
		rightRects[2] = new Rect(topRight_3.x, topRight_3.y, 57*Utils.fightGUIScale, 62*Utils.fightGUIScale);		//地图
		rightRects[3] = new Rect(topRight_4.x, topRight_4.y, 196*Utils.fightGUIScale, 146*Utils.fightGUIScale);	//小地图
		rightRects[4] = new Rect(topRight_5.x, topRight_5.y, 157*Utils.fightGUIScale, 20*Utils.fightGUIScale);	//地图标题
		rightRects[5] = new Rect(topRight_6.x, topRight_6.y, 142*Utils.fightGUIScale, 16*Utils.fightGUIScale);	//时间
		rightRects[6] = new Rect(topRight_7.x, topRight_7.y, 240*Utils.fightGUIScale, 36*Utils.fightGUIScale);	//活动
		rightRects[7] = new Rect(topRight_8.x, topRight_8.y, 76*Utils.fightGUIScale, 76*Utils.fightGUIScale);
		rightRects[8] = new Rect(topRight_9.x, topRight_9.y, 76*Utils.fightGUIScale, 76*Utils.fightGUIScale);
		rightRects[9] = new Rect(topRight_9_1.x, topRight_9_1.y, 76*Utils.fightGUIScale, 76*Utils.fightGUIScale);
		
		// Entries 10 to 12 take bottomRight anchors even though they are in the right array.
		rightRects[10] = new Rect(bottomRight_15.x, bottomRight_15.y, 84*Utils.fightGUIScale, 84*Utils.fightGUIScale);		//GVE怪物头像
		rightRects[11] = new Rect(bottomRight_16.x, bottomRight_16.y, 30*Utils.fightGUIScale, 30*Utils.fightGUIScale);		//GVE怪物不足
		rightRects[12] = new Rect(bottomRight_17.x, bottomRight_17.y, 70*Utils.fightGUIScale, 60*Utils.fightGUIScale);		//GVE玩家经验
		
		rightRects[13] = new Rect(topRight_10.x, topRight_10.y, 59*Utils.fightGUIScale, 59*Utils.fightGUIScale);
		rightRects[14] = new Rect(topRight_11.x, topRight_11.y, 78*Utils.fightGUIScale, 76*Utils.fightGUIScale);
		rightRects[15] = new Rect(topRight_12.x, topRight_12.y, 176*Utils.fightGUIScale, 54*Utils.fightGUIScale);
		rightRects[16] = new Rect(topRight_13.x, topRight_13.y, 147*Utils.fightGUIScale, 12*Utils.fightGUIScale);
		rightRects[17] = new Rect(topRight_14.x, topRight_14.y, 156*Utils.fightGUIScale, 11*Utils.fightGUIScale);
		rightRects[18] = new Rect(topRight_15.x, topRight_15.y, 142*Utils.fightGUIScale, 18*Utils.fightGUIScale);
	
		rightRects[19] = new Rect(topRight_16.x, topRight_16.y, 271*Utils.fightGUIScale, 238*Utils.fightGUIScale);		//选择框
	
		rightRects[20] = new Rect(topRight_18.x, topRight_18.y, 238*Utils.fightGUIScale, 18*Utils.fightGUIScale);		
	
		rightRects[21] = new Rect(topRight_17.x, topRight_17.y, 81*Utils.fightGUIScale, 21*Utils.fightGUIScale);		//按钮
	
		rightRects[22] = new Rect(topRight_19.x, topRight_19.y, 141*Utils.fightGUIScale, 57*Utils.fightGUIScale);		//gvg	
	
		// Entries 23 and 24 are the same 128 by 18 size at different anchors.
		rightRects[23] = new Rect(topRight_20.x, topRight_20.y, 128*Utils.fightGUIScale, 18*Utils.fightGUIScale);
		rightRects[24] = new Rect(topRight_21.x, topRight_21.y, 128*Utils.fightGUIScale, 18*Utils.fightGUIScale);
		rightRects[25] = new Rect(topRight_23.x, topRight_23.y, 210*Utils.fightGUIScale, 130*Utils.fightGUIScale);
		rightRects[26] = new Rect(topRight_24.x, topRight_24.y, 170*Utils.fightGUIScale, 110*Utils.fightGUIScale);

		// The last right entry again uses a bottomRight anchor, here a 42 by 42 square.
		rightRects[27] = new Rect(bottomRight_18.x, bottomRight_18.y, 42*Utils.fightGUIScale, 42*Utils.fightGUIScale);		//boss活动窗口
		
		//other rects
		otherRects = new Rect[13];
		// otherRects holds 13 slots. Most take bottom_* anchors, and widths such as 1263 design
		// pixels span most of the screen at scale 1.
		otherRects[0] = new Rect(bottom_11.x, bottom_11.y, 808*Utils.fightGUIScale, 32*Utils.fightGUIScale);
		otherRects[1] = new Rect(bottom_3.x, bottom_3.y, 1263*Utils.fightGUIScale, 20*Utils.fightGUIScale);
		otherRects[2] = new Rect(bottom_4.x, bottom_4.y, 1216*Utils.fightGUIScale, 7*Utils.fightGUIScale);
		otherRects[3] = new Rect(bottom_5.x, bottom_5.y, 598*Utils.fightGUIScale, 41*Utils.fightGUIScale);
		otherRects[4] = new Rect(bottom_6.x, bottom_6.y, 584*Utils.fightGUIScale, 21*Utils.fightGUIScale);
		otherRects[5] = new Rect(bottom_7.x, bottom_7.y, 339*Utils.fightGUIScale, 22*Utils.fightGUIScale);
		otherRects[6] = new Rect(bottom_10.x, bottom_10.y, 240*Utils.fightGUIScale, 36*Utils.fightGUIScale);
		// Unlike the anchored rects, this one is centred horizontally in place. For example, with
		// Screen.width 1280 and fightGUIScale 1, x is (1280-564)/2 = 358, y is 222, and the size
		// is 564 by 28.
		otherRects[8] = new Rect((Screen.width - Utils.fightGUIScale*564)/2, Utils.fightGUIScale*222, Utils.fightGUIScale*564, Utils.fightGUIScale*28);
		// Entries 9 and 10 are passed to BattleNumberMsg at the end of Init, so they must be
		// assigned before that line.
		otherRects[9] = new Rect(bottom_9.x, bottom_9.y, 232*Utils.fightGUIScale, 141*Utils.fightGUIScale);
		otherRects[10] = new Rect(bottom_8.x, bottom_8.y, 37*Utils.fightGUIScale, 49*Utils.fightGUIScale);
		// This rect is centred horizontally, and its bottom edge sits 154*scaleY above the screen
		// bottom. For example, with height 720 and both scales 1, y is 720 - 154 - 76 = 490 and
		// the bottom edge lands at 566.
		otherRects[11] = new Rect((Screen.width-Utils.fightGUIScale*77)*0.5f, Screen.height - Utils.scaleY*154 - Utils.fightGUIScale*76, Utils.fightGUIScale*77, Utils.fightGUIScale*76);
		redDotTex = Resource.LoadUI("ui_tafang_yuanquan_hong", typeof(Texture2D));
		//collect bar
		collectBar = Resource.LoadUI ("ui_jingyantiao_71", typeof(Texture2D));
		// collectBar, loaded on the line above, must be loaded before the next line because its
		// pixel size sets the bar rect.
		collectBarBG = Resource.LoadUI ("ui_ditu71", typeof(Texture2D));

		// The bar width is the texture's own width scaled. For example, a 400-pixel texture at
		// scale 1.5 gives 600, which on a 1280-wide screen centres it at x = 340, with its top at
		// 70% of the height (504 on 720).
		float collectBarPosX = Utils.fightGUIScale*collectBar.width;
		collectBarRect = new Rect((Screen.width - collectBarPosX)*0.5f, Screen.height*0.7f, collectBarPosX, Utils.fightGUIScale*collectBar.height);
		// Rect is a struct, so this constructor makes an independent copy. Moving the tips rect 35
		// scaled pixels upward (52.5 at scale 1.5) leaves collectBarRect unchanged.
		collectBarTipsRect = new Rect(collectBarRect);
		collectBarTipsRect.y -= Utils.fightGUIScale*35;
		
				
		taskStyle = new GUIStyle();
		// taskStyle and teamStyle show leftTextures[34] at rest and [33] while pressed. Both
		// textures must already be loaded.
		taskStyle.normal.background = leftTextures[34];
		taskStyle.active.background = leftTextures[33];
		
		teamStyle = new GUIStyle();
		teamStyle.normal.background = leftTextures[34];
		teamStyle.active.background = leftTextures[33];
		
		// taskStyle2 and teamStyle2 swap the two textures, showing [33] at rest and [34] while
		// pressed, the opposite of the first pair.
		taskStyle2 = new GUIStyle();
		taskStyle2.active.background = leftTextures[34];
		taskStyle2.normal.background = leftTextures[33];
		
		teamStyle2 = new GUIStyle();
		teamStyle2.active.background = leftTextures[34];
		teamStyle2.normal.background = leftTextures[33];
		
		dynTexs = new Texture2D[4];
		// dynTexs holds 4 entries, loaded independently of the three main texture arrays.
		dynTexs[0] = Resource.LoadUI ("ui_zhujiemian_wabao", typeof(Texture2D));
		dynTexs[1] = Resource.LoadUI ("ui_zhujiemian_youhui", typeof(Texture2D));
		dynTexs[2] = Resource.LoadUI ("ui_zhujiemian_touzi", typeof(Texture2D));
		dynTexs[3] = Resource.LoadUI ("ui_zhujiemian_shouchong", typeof(Texture2D));

		
		// The slider area is leftRects[51] shifted by the gdata offset. Since gdata.x and gdata.y
		// are still 0 here, it equals leftRects[51]. It also receives the shared
		// Control.inputManager and this GUI's gdata, so gdata and entry 51 must exist first.
		sliderControl = new SliderControl(new Rect(leftRects[51].x + gdata.x, leftRects[51].y+ gdata.y, leftRects[51].width, leftRects[51].height), Control.inputManager, gdata, 1, 0);
		// sliderY restarts at 0 on every Init, independent of any earlier scroll value.
		sliderY = 0.0f;
		
		// These up and down textures must be loaded before the MultipleButton and GUIStyle
		// constructors below, which take them as arguments.
		normalBtnUp = Resource.LoadUI ("ui_pugong_up", typeof(Texture2D));
		normalBtnDown = Resource.LoadUI ("ui_pugong_down", typeof(Texture2D));
		skillBtnUp = Resource.LoadUI ("ui_jineng_up", typeof(Texture2D));
		skillBtnDown = Resource.LoadUI ("ui_jineng_down", typeof(Texture2D));
		texSkillUnLock = Resource.LoadUI ("ui_suoliang", typeof(Texture2D));
		skillFabaoBtnUp = Resource.LoadUI ("ui_fabaojineng_up", typeof(Texture2D));
		skillFabaoBtnDown = Resource.LoadUI ("ui_fabaojineng_down", typeof(Texture2D));

		
		attackBtnRects = new Rect[7];
		// attackBtnRects has seven entries anchored at bottomRight_8 to bottomRight_14. Slot 0 is
		// 147 design pixels square, slots 1 to 4 are 96, and slots 5 and 6 are 86.
		attackBtnRects[0] = new Rect(bottomRight_8.x, bottomRight_8.y, 147*Utils.fightGUIScale, 147*Utils.fightGUIScale);
		attackBtnRects[1] = new Rect(bottomRight_9.x, bottomRight_9.y, 96*Utils.fightGUIScale, 96*Utils.fightGUIScale);
		attackBtnRects[2] = new Rect(bottomRight_10.x, bottomRight_10.y, 96*Utils.fightGUIScale, 96*Utils.fightGUIScale);
		attackBtnRects[3] = new Rect(bottomRight_11.x, bottomRight_11.y, 96*Utils.fightGUIScale, 96*Utils.fightGUIScale);
		attackBtnRects[4] = new Rect(bottomRight_12.x, bottomRight_12.y, 96*Utils.fightGUIScale, 96*Utils.fightGUIScale);
		attackBtnRects[5] = new Rect(bottomRight_13.x, bottomRight_13.y, 86*Utils.fightGUIScale, 86*Utils.fightGUIScale);
		attackBtnRects[6] = new Rect(bottomRight_14.x, bottomRight_14.y, 86*Utils.fightGUIScale, 86*Utils.fightGUIScale);
		
		// attackBtn lines up with attackBtnRects by index. Slot 0 uses the normal-attack textures
		// and passes true as the last argument; slots 1 to 5 share the same skill texture pair;
		// slot 6 uses the fabao pair.
		attackBtn = new MultipleButton[7];
		attackBtn[0] = new MultipleButton(0, normalBtnUp, normalBtnDown, true);
		attackBtn[1] = new MultipleButton(0, skillBtnUp, skillBtnDown, false);
		attackBtn[2] = new MultipleButton(0, skillBtnUp, skillBtnDown, false);
		attackBtn[3] = new MultipleButton(0, skillBtnUp, skillBtnDown, false);
		attackBtn[4] = new MultipleButton(0, skillBtnUp, skillBtnDown, false);
		attackBtn[5] = new MultipleButton(0, skillBtnUp, skillBtnDown, false);
		attackBtn[6] = new MultipleButton(0, skillFabaoBtnUp, skillFabaoBtnDown, false);
		
		// The medicine textures and secAttackBtnTex are loaded here, after the attack buttons and
		// before medicineButton needs them.
		medicineBtnTexUp = Resource.LoadUI ("ui_zhandoujiemian_xueping_up", typeof(Texture2D));
		medicineBtnTexDown = Resource.LoadUI ("ui_zhandoujiemian_xueping_down", typeof(Texture2D));
		secAttackBtnTex = Resource.LoadUI ("ui_jineng_dutiao", typeof(Texture2D));
		
		// medicineButton is built with the same arguments pattern as skill slots 1 to 5, with
		// false as the last argument.
		medicineButton = new MultipleButton(0, medicineBtnTexUp, medicineBtnTexDown, false);
		
		
		// There are seven skill marks, one for each attackBtn slot, so the same index can address
		// both arrays. Each starts with 0.0f, and the loop stops when i reaches Length.
		skillMarks = new SkillMark[7];
		for(int i=0; i!=skillMarks.Length; ++i)
		{
			skillMarks[i] = new SkillMark (0.0f);
		}
		
		// skillBtnStyle reuses the skill up and down textures already given to the MultipleButton
		// instances.
		skillBtnStyle = new GUIStyle();
		skillBtnStyle.normal.background = skillBtnUp;
		skillBtnStyle.active.background = skillBtnDown;

		// The Rect arguments are structs passed by value, so later writes to otherRects[9] or
		// otherRects[10] do not reach this BattleNumberMsg. The texture is passed by reference, so
		// it must already be loaded.
		battleNumber = new ComponentEngine.BattleNumberMsg (otherRects[10], otherRects[9], otherTextures[5]);
		// Both flags are reset to 0 on every Init, clearing any hide or attack-disable state left
		// from before.
		HideAllUI = 0;
		DisableAttack = 0;
	}
}
