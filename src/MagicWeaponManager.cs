/*
 * Keeps the client's copy of the player's magic weapons, their slots, baptize costs, weapon skills
 * and a BaGua dungeon's rewards in static fields, and syncs it with the server through messages
 * 1800–1809. Each network method is called twice: with isReq true it builds and sends a request,
 * and with isReq false it parses the server's reply field by field, in the exact order the server
 * writes it. Replies start with a short result code; most nonzero codes show a tip and stop, while
 * 0 updates the static lists that the GUIs and the Check* methods read afterwards. Init and
 * InitMagicWeaponSkills load the records that later replies look up by ID, and Reset empties them
 * so the next Init requests them again.
 */
using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;

/// <summary>
/// Although this is a MonoBehaviour, every member here is static, so the state is shared across the
/// client and lasts until Reset runs.
/// </summary>
public class MagicWeaponManager : MonoBehaviour
{
	/// <summary>
	/// Slots as last sent by the server; a magic_weapon_id of -1 means the slot is empty. Equip
	/// replies move weapon IDs between these entries.
	/// </summary>
	public static List<MagicWeaponSlot> magic_weapon_slots=new List<MagicWeaponSlot>();
	/// <summary>
	/// Weapon records filled by Init; Baptize, Feed and Summon find entries here by id, and Baptize
	/// and Feed log an error when the id is missing.
	/// </summary>
	public static List<MagicWeapon> magic_weapons=new List<MagicWeapon>();
	/// <summary>
	/// Baptize cost rows from Init; CheckWeaponCanBaptize reads the row whose lock_num is 0.
	/// </summary>
	public static List<BaptizeReq> baptize_requires=new List<BaptizeReq>();
	/// <summary>
	/// ID of the summoned weapon, or -1 when none is out; set by Init and by Summon replies.
	/// </summary>
	public static int current_summoned_weapon=-1;

	/// <summary>
	/// Skill manuals from InitMagicWeaponSkills; once this list is non-empty, that method stops
	/// sending its request.
	/// </summary>
	private static List<MonsterManual> monster_manuals=new List<MonsterManual>();
	public static List<MonsterManual> MonsterManuals{get{return monster_manuals;}}
	/// <summary>
	/// Skills from all manuals keyed by skill id, so UpgradeMagicWeaponSkill and EquipSkill can
	/// reach a skill without walking the manuals.
	/// </summary>
	private static Dictionary<int,MagicWeaponSkill> skill_pool=new Dictionary<int, MagicWeaponSkill>();
	public static Dictionary<int,MagicWeaponSkill> SkillPool{get{return skill_pool;}}

    /// <summary>
    /// ID of the equipped weapon skill; 0 is the reset value, and EquipSkill treats any value above
    /// 0 as an equipped skill.
    /// </summary>
    private static int equip_skill_id = 0;
	public static int EquipSkillID{get{return equip_skill_id;}}
    /// <summary>
    /// Cool-down from the server; this large default stays until InitMagicWeaponSkills or Feed
    /// overwrites it.
    /// </summary>
    private static int skill_cd = 9999999;
    public static int SkillCD { get { return skill_cd; } }
 
	/// <summary>
	/// Counters rebuilt by the Check* methods and turned into a badge count by CheckPackageChange;
	/// activited_weapon_count is instead counted in Init and raised by Feed.
	/// </summary>
	static public int can_feed_count=0;
    static public int can_skill_upgrade_count = 0;
    static public int can_baptize_count = 0;
	static public int activited_weapon_count=0;

    /// <summary>
    /// Puts every static back to its default, so a later Init or InitMagicWeaponSkills call really
    /// sends its request. weapon_effect_assets is not cleared, so effect assets loaded earlier stay
    /// in it and are not requested again.
    /// </summary>
    public static void Reset()
    {
        equip_skill_id = 0;
        skill_cd = 9999999;
        can_feed_count = 0;
        can_skill_upgrade_count = 0;
        can_baptize_count = 0;
        activited_weapon_count = 0;
        current_summoned_weapon = -1;
        skill_pool.Clear();
        monster_manuals.Clear();
        magic_weapons.Clear();
        baptize_requires.Clear();
        magic_weapon_slots.Clear();
        FreeFuBenData();//释放八卦副本的数据
    }

	#region 接口
	/// <summary>
	/// 法宝栏位及驾驭信息初始化
	/// </summary>
	/// <param name="msg">服务器返回的数据</param>
	/// <param name="isReq">是否是请求数据</param>
	public static void Init( bool isReq, Message msg = null)
	{
		// Request path: message 1800 is only sent while no weapons are held, so calling Init again
		// after data has arrived sends nothing until Reset empties the list.
		if( isReq ) 
		{                                        
            //如果数据已经初始化，则不需要再次请求了
            if (magic_weapons.Count > 0)
            {
                return;
            }
            msg = new Message((short)1800);
            msg.Send(); 
		}
		else 
		{
            // Reply path. Code -3 returns with no tip and without touching the lists, so any
            // earlier data stays as it was.
            short result = msg.GetShort();
            switch (result)
            {
                case 0:
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("初始化法宝失败(错误码:-1)"), Color.red));
                    return;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("初始化法宝失败,服务器错误(错误码:-2)"), Color.red));
					return;
				case -3://该玩家的法宝数据尚未初始化
					return;
            }

            //读取栏位及驾驭信息
            magic_weapon_slots.Clear();
            // The reply is read in a fixed order: slots, summoned weapon, weapons, then baptize
            // costs. Each list starts with a short count, and reading any field out of order would
            // shift every later value.
            short ms_size = msg.GetShort();
            for (short i = 0; i < ms_size; i++)
            {
                MagicWeaponSlot ms = new MagicWeaponSlot();
                ms.slot_id = msg.GetByte();
                ms.lock_flag = msg.GetByte();
                ms.unlock_lv_req = msg.GetShort();
                ms.magic_weapon_id = msg.GetInt();
                magic_weapon_slots.Add(ms);
            }

            // This int sits between the slot list and the weapon list on the wire, so it must be
            // read at exactly this point.
            current_summoned_weapon = msg.GetInt();
            
			//读取法宝信息
			activited_weapon_count=0;
            // The weapon list and activited_weapon_count are rebuilt together, so the counter
            // matches the activated weapons in this reply.
            magic_weapons.Clear();
            ms_size = msg.GetShort();
            for (short i = 0; i < ms_size; i++)
            {
                MagicWeapon mw = new MagicWeapon();
                mw.id = msg.GetInt();
                mw.name = msg.GetString();
                mw.desc = msg.GetString();
                mw.icon_file = msg.GetString();
				mw.model_file = msg.GetString();
                mw.level = msg.GetShort();
                mw.upgrade_lv_req = msg.GetShort();
                mw.skill_cd = msg.GetInt();
                mw.activated = msg.GetByte() == 1;
				if(mw.activated)
				{
					activited_weapon_count++;
				}
                // Effect fields arrive as asset, start_point, valid_time, binding, binding_time,
                // scale, offset x/y/z, then euler x/y/z.
                short effect_size = msg.GetShort();
                for (int j = 0; j < effect_size; j++)
                {
                    VisualEffect weapon_effect = new VisualEffect();
                    weapon_effect.asset = msg.GetString();
                    weapon_effect.start_point = msg.GetFloat();
                    weapon_effect.valid_time = msg.GetFloat();
                    weapon_effect.binding = msg.GetString();
                    weapon_effect.binding_time = msg.GetFloat();
                    weapon_effect.scale = msg.GetFloat();
                    weapon_effect.offset.x = msg.GetFloat();
                    weapon_effect.offset.y = msg.GetFloat();
                    weapon_effect.offset.z = msg.GetFloat();
                    weapon_effect.euler.x = msg.GetFloat();
                    weapon_effect.euler.y = msg.GetFloat();
                    weapon_effect.euler.z = msg.GetFloat();
                    mw.weapon_effects.Add(weapon_effect);
					// weapon_effect_assets only gains an entry when a load finishes in
					// MagicWeaponEffectAssetEvent.OnAssetLoad, so this check skips assets already
					// loaded, and an asset whose earlier load failed is requested again.
					if(!weapon_effect_assets.Exists(item=>item.asset_name == weapon_effect.asset))
					{
						// The asset is loaded from the ef/sk/ folder under Resource.S_DIR; its
						// result arrives later through the callback, not here.
						AssetManager.Instance.LoadAsset(new MagicWeaponEffectAssetEvent(weapon_effect.asset),Resource.S_DIR+"ef/sk/");
					}
                }

                short piece_size = msg.GetShort();
                mw.pieces = new List<MagicWeaponPiece>();
                for (short j = 0; j < piece_size; j++)
                {
                    MagicWeaponPiece mp = new MagicWeaponPiece();
                    mp.slot = msg.GetByte();
                    mp.prop_id = msg.GetInt();
                    mp.icon_file = msg.GetString();
                    mp.level = msg.GetShort();
                    mp.fed_count = msg.GetInt();
                    mp.max_need = msg.GetInt();
                    mw.pieces.Add(mp);
                }

                short atti_size = msg.GetShort();
                mw.attis = new List<MagicWeaponAtti>();
                for (short j = 0; j < atti_size; j++)
                {
                    MagicWeaponAtti matti = new MagicWeaponAtti();
                    matti.slot_id = msg.GetByte();
                    matti.activate_lv_req = msg.GetShort();
					matti.type = msg.GetShort();
					matti.value = msg.GetInt();
					matti.quality = msg.GetByte();
					matti.max_quality = msg.GetByte();
                    mw.attis.Add(matti);
                }

				// activated_attis counts attributes whose required level is at or below the weapon
				// level. Example: level 3 with requirements 1, 3 and 5 gives 2.
				List<MagicWeaponAtti> activated_attis=mw.attis.FindAll(item=>item.activate_lv_req <= mw.level);
				mw.activated_attis=activated_attis==null?0:activated_attis.Count;

                magic_weapons.Add(mw);
            }

            //读取血炼所需道具信息
            baptize_requires.Clear();
            // ms_size is reused here as the count of the third list, the baptize costs.
            ms_size = msg.GetShort();
            for (short i = 0; i < ms_size; i++)
            {
                BaptizeReq br = new BaptizeReq();
                br.lock_num = msg.GetByte();
                br.prop_id = msg.GetInt();
                br.prop_name = msg.GetString();
                br.icon_file = msg.GetString();
                br.prop_quality = msg.GetByte();
                br.prop_count = msg.GetShort();
                baptize_requires.Add(br);
            }
        }
	}

	/// <summary>
	/// 使用法宝血炼道具
	/// </summary>
	/// <param name="isReq">是否是请求</param>
	/// <param name="magic_weapon_id">是哪个法宝进行血炼</param>
	/// <param name="locked_slot">锁定的属性槽ID列表</param>
	/// <param name="msg">服务器返回的数据</param>
	public static void Baptize(bool isReq, int magic_weapon_id, byte[] locked_slot, Message msg = null)
	{
		// The request carries the weapon id, then a short count and one byte per locked attribute
		// slot.
		if( isReq ) 
		{
			msg = new Message((short)1801);
            msg.PutInt(magic_weapon_id);
            msg.PutShort((short)locked_slot.Length);
            for (short i = 0; i < locked_slot.Length; i++)
            {
                msg.PutByte(locked_slot[i]);
            }
            msg.Send();
            MessageHandler.EnableSendingStatus(11801);//屏蔽该协议多次点击发送
		}
		else 
		{
            // On any nonzero code a red tip is shown and no further fields are read.
            short result = msg.GetShort();
            switch (result)
            {
                case 0:
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("血炼失败(错误码:-1)"), Color.red));
                    return;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("血炼失败,服务器错误(错误码:-2)"), Color.red));
                    return;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("道具不足，无法血炼"), Color.red));
                    return;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("血炼失败,错误的属性槽"), Color.red));
                    return;
                case -5:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("血炼失败,法宝未装备"), Color.red));
                    return;
            }
            // The weapon id is taken from the reply, overwriting whatever the caller passed.
            magic_weapon_id = msg.GetInt();
            MagicWeapon mw = magic_weapons.Find(item => item.id == magic_weapon_id);
            if (mw == null)
            {
                Debuger.LogError("法宝血炼,客户端本地未找到法宝数据 法宝ID:"+magic_weapon_id);
                return;
            }
            // Only attribute slots listed in the reply are rewritten: type, value, quality and
            // max_quality change, while slot_id and activate_lv_req keep their local values.
            short mw_att_num = msg.GetShort();
            for(int i = 0; i < mw_att_num; i++)
            {
                byte slot_id = msg.GetByte();
                short type = msg.GetShort();
                int value = msg.GetInt();
                byte quality = msg.GetByte();
                byte max_quality = msg.GetByte();

                MagicWeaponAtti matti = mw.attis.Find(item => item.slot_id == slot_id);
                if (matti == null)
                {
                    // An unknown slot is logged and skipped, but its five fields were already
                    // read, so the parse stays aligned for the next entry.
                    Debuger.LogError("法宝血炼,客户端本地未找到法宝属性数据 法宝ID:" + magic_weapon_id + " 属性槽ID:" + slot_id);
                    continue;
                }
                matti.type=type;
                matti.value=value;
                matti.quality=quality;
                matti.max_quality=max_quality;
            }

			// Recounts activated attributes against the unchanged weapon level, with the same rule
			// as Init.
			List<MagicWeaponAtti> activated_attis=mw.attis.FindAll(item=>item.activate_lv_req <= mw.level);
			mw.activated_attis=activated_attis==null?0:activated_attis.Count;
		}
	}

	/// <summary>
	/// 驾驭或卸下法宝
	/// </summary>
	/// <param name="isReq">是否是请求</param>
	/// <param name="op">操作类型,0为卸下,1为装备</param>
	/// <param name="slot_id">第几个栏位,从1开始</param>
	/// <param name="weapon_id">法宝ID 当操作类型为卸下时此参数不需要设置</param>
	/// <param name="msg">服务器返回的数据</param>
	public static void Equip( bool isReq, byte op, byte slot_id, int weapon_id, Message msg = null)
	{
		if( isReq ) 
		{
            // Client-side guard: unequipping the summoned weapon is refused before anything is
            // sent, by comparing the weapon's id with current_summoned_weapon.
            if (op == 0 && weapon_id == current_summoned_weapon)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("无法卸下已召唤的法宝,请先收回该法宝"), Color.red));
                return;
            }
			// op, slot_id and weapon_id are sent in that order; weapon_id is still written on an
			// unequip.
			msg = new Message((short)1802);
            msg.PutByte(op);
            msg.PutByte(slot_id);
            msg.PutInt(weapon_id);
			msg.Send(); 
		}
		else 
		{
            // Nonzero codes show a red tip and stop before any slot is changed.
            short result = msg.GetShort();
            switch (result)
            {
                case 0:
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("驾驭失败(错误码:-1)"), Color.red));
                    return;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("驾驭失败,服务器错误(错误码:-2)"), Color.red));
                    return;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("驾驭失败,法宝栏位未开启"), Color.red));
                    return;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("驾驭失败,法宝未装备"), Color.red));
                    return;
                case -5:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("驾驭失败,法宝不存在"), Color.red));
                    return;
                case -6:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("驾驭失败,法宝栏位已满"), Color.red));
                    return;
            }

            //清理所有槽位中已驾驭的此ID的法宝
            op = msg.GetByte();
            slot_id = msg.GetByte();
            weapon_id = msg.GetInt();
            // Clears the first slot that holds this weapon, so a weapon moved between slots does
            // not show in both. Example: weapon 7 in slot 1 equipped to slot 2 leaves slot 1 at -1
            // and slot 2 at 7.
            MagicWeaponSlot ms = magic_weapon_slots.Find(item => item.magic_weapon_id == weapon_id);
            if (ms != null)
            {
                ms.magic_weapon_id = -1;
            }

            //设置新ID
            ms = magic_weapon_slots.Find(item => item.slot_id == slot_id);
            // If the target slot is not known locally, the clear above still stands, so the weapon
            // ends up in no slot.
            if (ms == null)
            {
                Debuger.LogError("驾驭法宝,客户端本地未找到法宝驾驭数据 法宝ID:" + weapon_id + " 驾驭槽ID:" + slot_id);
                return;
            }

            // An unequip empties the target slot whatever id it held.
            if (op == 0)//0为卸下
            {
                ms.magic_weapon_id = -1;
            }
            else//1为驾驭
            {
                // After an equip, a summon request with op 1 is sent for the same weapon, so a
                // second reply later arrives through Summon.
                ms.magic_weapon_id = weapon_id;
                //自动进行召唤
                Summon(true, weapon_id, 1, null);
            }
        }
	}

	/// <summary>
	/// 召唤或收回法宝
	/// </summary>
	/// <param name="isReq">是否是请求</param>
	/// <param name="weapon_id">法宝ID</param>
	/// <param name="op">召唤或收回 0为收回 1为召唤</param>
	/// <param name="msg">服务器返回的数据</param>
	public static void Summon( bool isReq, int weapon_id, byte op, Message msg = null)
	{
		if( isReq ) 
		{
			// The request carries the weapon id, then op: 0 recalls and 1 summons.
			msg = new Message((short)1803);
            msg.PutInt(weapon_id);
            msg.PutByte(op);
			msg.Send(); 
		}
		else 
		{
            short result = msg.GetShort();
            switch (result)
            {
                case 0:
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("召唤失败(错误码:-1)"), Color.red));
                    return;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("召唤失败,服务器错误(错误码:-2)"), Color.red));
                    return;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("召唤失败,未驾驭此法宝"), Color.red));
                    return;
            }
            // op and the weapon id come from the reply and override the arguments.
            op = msg.GetByte(); 
            weapon_id = msg.GetInt(); 
            if (op == 0)
            {
                current_summoned_weapon = -1;
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("法宝已收回!")));
            }
            else
            {
                // A successful summon replaces any earlier summoned id; only one summoned weapon
                // is tracked.
                current_summoned_weapon = weapon_id;
				// The modal ShowInfoGUI appears only when equip_skill_id is exactly -1; any other
				// value, including the default 0, shows the short tip.
				if(equip_skill_id == -1)
				{
					Control.guiManager.OpenGUI(new ShowInfoGUI(S._("召唤成功,快去装备强大的法宝技能吧!"), null));
				}
				else
				{
                	Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("法宝召唤成功!")));
				}
            }
			
			// The lookup runs after current_summoned_weapon is updated, so after a recall it finds
			// nothing (id -1) and the model is cleared with SetModel(null, -1).
			MagicWeapon magic_weapon=MagicWeaponManager.magic_weapons.Find(item=>item.id == current_summoned_weapon);
			// Uses the local player's MagicWeaponComponent; the check below skips every model
			// change when that component is missing.
			MagicWeaponComponent magic_weapon_comp=DomeSceneCore.Instance.LocalPlayerUnit.GetComponent<MagicWeaponComponent>();
			if(magic_weapon_comp)
			{
				if(magic_weapon!=null)
				{
					magic_weapon_comp.SetModel(magic_weapon.model_file,magic_weapon.level);
				}else
				{
					magic_weapon_comp.SetModel(null,-1);
				}
			}
		}
	}

	/// <summary>
	/// 投食法宝碎片
	/// </summary>
	/// <param name="isReq">是否是请求</param>
	/// <param name="magic_weapon_id">法宝ID</param>
	/// <param name="slot_id">栏位ID</param>
	/// <param name="piece_count">碎片数量</param>
	/// <param name="msg">服务器返回的数据</param>
	public static void Feed( bool isReq, int magic_weapon_id, byte slot_id,int piece_count, Message msg = null)
	{
		if( isReq ) 
		{
			// The request carries the weapon id, the piece slot, then the number of pieces to
			// feed.
			msg = new Message((short)1804);
            msg.PutInt(magic_weapon_id);
            msg.PutByte(slot_id);
			msg.PutInt(piece_count);
			msg.Send(); 
		}
		else 
		{
            // Code 0 shows the success tip first and then falls through to parse the updated
            // weapon.
            short result = msg.GetShort();
            switch (result)
            {
                case 0:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("吞噬成功!")));
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("吞噬失败(错误码:-1)"), Color.red));
                    return;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("吞噬失败,服务器错误(错误码:-2)"), Color.red));
                    return;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("道具不足"), Color.red));
                    return;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("吞噬失败,没有此法宝"), Color.red));
                    return;
                case -5:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("法宝已达满阶"), Color.red));
                    return;
                case -6:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("角色等级不足"), Color.red));
                    return;
            }
            magic_weapon_id = msg.GetInt();
            MagicWeapon magic_weapon = magic_weapons.Find(item=>item.id==magic_weapon_id);
            if (magic_weapon == null)
            {
                Debuger.LogError("法宝吞噬,客户端本地未找到法宝数据 法宝ID:" + magic_weapon_id);
                return;
            }

            // After the id, the reply holds the upgrade level requirement, the skill cool-down,
            // the pieces, then the attributes.
            magic_weapon.upgrade_lv_req = msg.GetShort();
            // The cool-down is stored both on the weapon and in the shared skill_cd that
            // EquipSkill copies into the equipped skill slot.
            skill_cd = magic_weapon.skill_cd = msg.GetInt();
            // The weapon level is the lowest piece level, starting from 99. Example: pieces at
            // levels 2, 3 and 1 give level 1; with no pieces it stays 99.
            short level=99;
            short activated_piece_num = 0;
            short piece_num = msg.GetShort();
            // Pieces are rebuilt from the reply rather than merged, so the reply must list every
            // piece.
            if(magic_weapon.pieces!=null)
            {
                magic_weapon.pieces.Clear();
            }else
            {
                magic_weapon.pieces=new List<MagicWeaponPiece>();
            }
            for (short i = 0; i < piece_num; i++)
            {
                MagicWeaponPiece mp = new MagicWeaponPiece();
                mp.slot = msg.GetByte();
                mp.prop_id = msg.GetInt();
                mp.icon_file = msg.GetString();
                mp.level = msg.GetShort();
                mp.fed_count = msg.GetInt();
                mp.max_need = msg.GetInt();
                magic_weapon.pieces.Add(mp);
                // A piece counts as activated once its level is above 0.
                if (mp.level > 0)
                {
                    ++activated_piece_num;
                }
                level=(short)Mathf.Min(mp.level, level);
            }

            // The weapon turns activated once every piece is, and the counter goes up only on that
            // first change; nothing here lowers it.
            if (activated_piece_num == piece_num && !magic_weapon.activated)
            {
                magic_weapon.activated = true;
                ++activited_weapon_count;
            }

            // Attributes are replaced wholesale, the same way as pieces.
            short atti_num = msg.GetShort();
            if (magic_weapon.attis != null)
            {
                magic_weapon.attis.Clear();
            }
            else
            {
                magic_weapon.attis = new List<MagicWeaponAtti>();
            }
			for (short i = 0; i < atti_num; i++)
			{
                MagicWeaponAtti matti = new MagicWeaponAtti();
				matti.slot_id = msg.GetByte();
				matti.activate_lv_req = msg.GetShort();
				matti.type = msg.GetShort();
				matti.value = msg.GetInt();
				matti.quality = msg.GetByte();
				matti.max_quality = msg.GetByte();
                magic_weapon.attis.Add(matti);
			}

			// Only when the level changed are activated attributes recounted and the summoned
			// model refreshed; with an unchanged level, activated_attis keeps its old count even
			// though the attribute list was replaced.
			if(magic_weapon.level!=level)
			{
				magic_weapon.level = level;
				List<MagicWeaponAtti> activated_attis=magic_weapon.attis.FindAll(item=>item.activate_lv_req <= magic_weapon.level);
				magic_weapon.activated_attis=activated_attis==null?0:activated_attis.Count;

				//更新模型
				if(current_summoned_weapon == magic_weapon.id)
				{
					// The model is only swapped when this weapon is the summoned one.
					MagicWeaponComponent magic_weapon_comp=DomeSceneCore.Instance.LocalPlayerUnit.GetComponent<MagicWeaponComponent>();
					if(magic_weapon_comp)
					{
						if(magic_weapon!=null)
						{
							magic_weapon_comp.SetModel(magic_weapon.model_file,magic_weapon.level);
						}else
						{
							magic_weapon_comp.SetModel(null,-1);
						}
					}
				}
			}

        	// Leaves level at the new minimum on both paths.
        	magic_weapon.level = level;
			// If the weapon GUI is open, it is told to redraw for the updated weapon.
			MagicWeaponGUI gui=(MagicWeaponGUI)Control.guiManager.FindGUI(GUIDef.GUI_MagicWeaponGUI);
			if(gui!=null)
			{
				gui.UpdateWeaponModelLevel(magic_weapon);
			}
		}
	}

    /// <summary>
    /// 判断是否还需要该种法宝碎片
    /// </summary>
    /// <param name="slot">法宝栏位</param>
    /// <param name="level">碎片需要提供的等级</param>
    /// <returns></returns>
	public static bool NeedPiece(int slot, short level)
	{
		// Returns true as soon as any weapon has a piece whose slot equals the given slot minus
		// one and whose level is below the given level. Example: slot 2 and level 3 match a piece
		// with slot 1 at level 2. Every weapon needs a non-null pieces list, which Init always
		// creates.
		for(int i=0;i<MagicWeaponManager.magic_weapons.Count;i++)
		{
			for(int j=0;j<MagicWeaponManager.magic_weapons[i].pieces.Count;j++)
			{
				if (MagicWeaponManager.magic_weapons[i].pieces[j].slot == slot - 1 && level > MagicWeaponManager.magic_weapons[i].pieces[j].level)
                {
                    return true;
                }
			}
		}
		
		// False when no piece matches, which includes the case where no weapons are loaded.
		return false;
	}

    /// <summary>
    /// 检测背包物品改变后法宝的可操作性
    /// 目前仅限于碎片，经验道具，或金钱的增多
    /// </summary>
    /// <returns>改变的法宝数量</returns>
    public static int CheckPackageChange()
    {
		// The three checks run first so the counters are current; each resets its own counter, so
		// their order does not matter.
		CheckPieceCanFeed();
		CheckSkillCanUpgrade();
		CheckWeaponCanBaptize();
		
        // Counts the kinds of action that are available, not the items: each nonzero counter adds
        // 1, so the result is 0 to 3. Example: feed 5, upgrade 0 and baptize 1 give 2.
        int change_count = 0;
		change_count += can_feed_count > 0 ? 1 : 0;
		change_count += can_skill_upgrade_count > 0 ? 1 : 0;
		change_count += can_baptize_count > 0 ? 1 : 0;
        // The same number is pushed to the fabao button badge on the fight GUI.
        Control.fightGUI.SetNotifyNum(BtnFunc.fabao, 0, change_count);

        return change_count;
    }

	/// <summary>
	/// Counts pieces, across all weapons, whose prop the package holds at least one of; a prop
	/// shared by two pieces counts twice. The piece's level and max_need are not checked.
	/// </summary>
	public static int CheckPieceCanFeed()
	{
        can_feed_count = 0;
		for(int i=0;i<MagicWeaponManager.magic_weapons.Count;i++)
        {
			for(int j=0;j<MagicWeaponManager.magic_weapons[i].pieces.Count;j++)
			{
                if (Control.packageManager.GetPropsMoneyCountByID(MagicWeaponManager.magic_weapons[i].pieces[j].prop_id, 1) > 0)
                {
                    ++MagicWeaponManager.can_feed_count;
                }
            }
        }

        return can_feed_count;
	}

    /// <summary>
    /// Counts pooled skills the player could upgrade now: the player's level is at least
    /// upgrade_req_level and the package holds at least upgrade_prop_count of upgrade_prop_id.
    /// </summary>
    public static int CheckSkillCanUpgrade()
    {
        can_skill_upgrade_count = 0;
        foreach (MagicWeaponSkill msk in skill_pool.Values)
        {
            if (PlayerManager.player.iLevel >= msk.upgrade_req_level
                && Control.packageManager.GetPropsMoneyCountByID(msk.upgrade_prop_id, 1) >= msk.upgrade_prop_count)
            {
                ++can_skill_upgrade_count;
            }
        }

        return can_skill_upgrade_count;
    }

    /// <summary>
    /// Yields only 0 or 1, because it stops at the first filled slot (id 0 or above) whose owner
    /// can pay the no-lock baptize cost. Every slot is checked against the same cost row, so what
    /// matters is whether any slot is filled and whether that cost is affordable.
    /// </summary>
    public static int CheckWeaponCanBaptize()
    {
        can_baptize_count = 0;
        for (int i = 0; i < magic_weapon_slots.Count; i++)
        {
            if (magic_weapon_slots[i].magic_weapon_id >= 0)
            {
                BaptizeReq br = baptize_requires.Find(item => item.lock_num == 0);
                if (Control.packageManager.GetPropsMoneyCountByID(br.prop_id, 1) >= br.prop_count)
                {
                    ++can_baptize_count;
                    break;
                }
            }
        }

        return can_baptize_count;
    }

    /// <summary>
    /// BaGua dungeon state: entries left, dungeon id, sweep cost, the reward list and the refresh
    /// cost table. InitFuBenReward and SweepBaGuaFuBen set it, and FreeFuBenData clears part of it.
    /// </summary>
    public static int iEnterFuBenTime;
    public static int iBaGuaFuBenID;
    public static int iSweepFuBenCostType;  //扫荡副本花费货币类型
    public static int iSweepFuBenCostValue; //扫荡副本花费数量
    public static List<FuBenReward> listFuBenRewards;
    public static List<RefreshCost> listRefreshCost;

    /// <summary>
    /// 初始化八卦阵法副本奖励
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="bType">刷新类型：0表示初始化，1-n对应列表index</param>
    /// <param name="msg"></param>
    public static void InitFuBenReward(bool isReq, byte bType, Message msg)
    {
        if (isReq)
        {
            // Sends refresh type bType; 0 asks for the initial data, whose reply also carries the
            // refresh cost table.
            msg = new Message((short)1805);
            msg.PutByte(bType);
            msg.Send();
            // Flag kept on BaGuaFuBenGUI while the request is pending; the reply path calls
            // AlreadyGetResult on the open GUI.
            BaGuaFuBenGUI.isWaitToScale = true;
        }
        else
        {
            string tips = null;
            // result and refreshType are read for every code, because the -5 branch needs
            // refreshType to pick the currency name.
            short result = msg.GetShort();
            byte refreshType = msg.GetByte();//刷新类型,0表示初始化请求，1-n对应列表index

            //重置界面状态
            BaGuaFuBenGUI gui = (BaGuaFuBenGUI)Control.guiManager.FindGUI(GUIDef.GUI_BaGuaFuBenGUI);
            if (gui != null)
            {
                gui.AlreadyGetResult();
            }

            switch (result)
            {
                case 0:
                    // The success reply holds entries left (a byte), the refresh payment type and
                    // amount, the sweep cost type and amount, the dungeon id, the rewards, and,
                    // when refreshType is 0, the cost table.
                    iEnterFuBenTime = msg.GetByte();
                    byte moneytype = msg.GetByte();
                    int value = msg.GetInt();
                    if (value > 0)
                    {
                        // The refresh payment is deducted from the local player's currency here,
                        // so the shown balance changes without waiting for a separate update.
                        PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)moneytype, -value, 1, "刷新八卦阵法消耗");
                    }
                    iSweepFuBenCostType = msg.GetByte();
                    iSweepFuBenCostValue = msg.GetInt();
                    iBaGuaFuBenID = msg.GetInt();

                    //释放之前的，并重新装起
                    if (listFuBenRewards != null)
                    {
                        // Icons of the old rewards are released before the list is replaced;
                        // entries without a texture are skipped.
                        foreach (FuBenReward fourReward in listFuBenRewards)
                        {
                            if (fourReward == null || fourReward.texIcon == null)
                            {
                                continue;
                            }
                            Resource.FreeIcon(fourReward.strIcon);
                        }
                    }
                    listFuBenRewards = new List<FuBenReward>();

                    short rewardCount = msg.GetShort();

                    for (int i = 0; i < rewardCount; i++)
                    {
                        FuBenReward fourReward = new FuBenReward();
                        fourReward.iBuWei = msg.GetByte();
                        fourReward.iPropsId = msg.GetInt();
                        fourReward.iPropsSecondType = msg.GetByte();
                        fourReward.iNum = msg.GetShort();
                        fourReward.iQuality = msg.GetByte();
                        fourReward.strIcon = msg.GetString();
                        // Each reward icon is loaded right away and released by the next
                        // successful refresh or sweep.
                        fourReward.texIcon = Resource.GetIcon(fourReward.strIcon, 1, 1, false, false);
                        listFuBenRewards.Add(fourReward);
                    }
                    if (refreshType == 0)//初始化时服务器下发刷新消耗数据
                    {
                        listRefreshCost = new List<RefreshCost>();
                        short typeCount = msg.GetShort();
                        for (int i = 0; i < typeCount; i++)
                        {
                            RefreshCost refreshCost = new RefreshCost();
                            refreshCost.iType = msg.GetByte();
                            refreshCost.iCostMoneyType = msg.GetByte();
                            refreshCost.iCostValue = msg.GetInt();
                            refreshCost.iQuality = msg.GetByte();
                            refreshCost.iLeftTime = msg.GetShort();
                            refreshCost.iNeedPlayerLevel = msg.GetShort();
                            listRefreshCost.Add(refreshCost);
                        }
                    }
                    else
                    {
                        if (listRefreshCost != null)
                        {
                            // For a refresh, the remaining count of the matching type drops by one
                            // locally and never goes below 0. Example: type 2 with 3 left becomes
                            // 2.
                            for (int i = 0; i < listRefreshCost.Count; i++)
                            {
                                if (listRefreshCost[i] != null && listRefreshCost[i].iType == refreshType && listRefreshCost[i].iLeftTime > 0)
                                {
                                    listRefreshCost[i].iLeftTime--;
                                }
                            }
                        }
                    }

                    break;
                case -1:
                    tips = S._("获取八卦阵法奖励，操作失败！（错误码：-1）");
                    break;
                case -2:
                    tips = S._("获取八卦阵法奖励，服务器错误！（错误码：-2）");
                    break;
                case -3:
                    tips = S._("角色等级不足！");
                    break;
                case -4:
                    tips = S._("刷新次数不足！");
                    break;
                case -5:
                    // Finds the currency of this refresh type; if several rows match, the last one
                    // wins. A type of 0 or a missing table falls back to the generic message.
                    int cosType = 0;
                    if (listRefreshCost != null)
                    {
                        for (int i = 0; i < listRefreshCost.Count; i++)
                        {
                            if (listRefreshCost[i] != null && listRefreshCost[i].iType == refreshType)
                            {
                                cosType = listRefreshCost[i].iCostMoneyType;
                            }
                        }
                    }
                    if (cosType != 0)
                    {
                        tips = string.Format(S._("{0}不足！"), EnumManager.strEnumEconomicValue[cosType]);
                    }
                    else
                    {
                        tips = S._("需求货币不足！");
                    }
                    break;
            }

            //显示提示信息
            if (tips != null)
            {
                // Failure tips use the shared text color at index 7.
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips, CommonText.textColors[7]));
            }
        }
    }

    public static void SweepBaGuaFuBen(bool isReq, Message msg)
    {
        if (isReq)
        {
            // The sweep request carries no fields.
            msg = new Message((short)1806);
            msg.Send();
            MessageHandler.EnableSendingStatus(11806);
        }
        else
        {
            string tips = null;
            short result = msg.GetShort();
            // Cost type and amount are read on every reply; the -5 branch uses the type for the
            // currency name.
            byte bCostType = msg.GetByte();
            int iCostValue = msg.GetInt();
            Debuger.Log("result = " + result + ", bCostType = " + bCostType + "iCostValue = " + iCostValue);

            switch(result)
            {
                case 0:
                    // The entry count is lowered locally, never below 0, rather than being read
                    // again from the server.
                    if (iEnterFuBenTime > 0)
                    {
                        iEnterFuBenTime--;
                    }
                    if (iCostValue > 0)
                    {
                        PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)bCostType, -iCostValue, 1, "扫荡八卦阵法消耗");
                    }
                    // After a sweep, reward icons are released and the list is set to null, so the
                    // rewards must be fetched again through InitFuBenReward.
                    if (listFuBenRewards != null)
                    {
                        foreach (FuBenReward fourReward in listFuBenRewards)
                        {
                            if (fourReward == null || fourReward.texIcon == null)
                            {
                                continue;
                            }
                            Resource.FreeIcon(fourReward.strIcon);
                        }
                    }
                    listFuBenRewards = null;
                    // Success uses a 4-second tip, longer than the 2-second failure tips.
                    Control.guiManager.OpenGUI(new TipsInfoGUI(4f, S._("恭喜少侠，闯阵成功！"), false));
                    break;
                case -1:
                    tips = S._("扫荡八卦副本，操作失败！（错误码：-1）");
                    break;
                case -2:
                    tips = S._("扫荡八卦副本，服务器错误！（错误码：-2）");
                    break;
                case -3:
                    tips = S._("背包空间不足，无法扫荡！");
                    break;
                case -4:
                    tips = S._("闯阵次数已用完，无法扫荡！");
                    break;
                case -5:
                    tips = string.Format(S._("{0}不足，无法扫荡！"), EnumManager.strEnumEconomicValue[bCostType]);
                    break;
            }

            //显示提示信息
            if (tips != null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tips, CommonText.textColors[7]));
            }
        }
    }

    /// <summary>
    /// Called from Reset. Empties and nulls both lists and zeroes the entry count; the dungeon id
    /// and sweep cost keep their last values.
    /// </summary>
    public static void FreeFuBenData()
    {
        if (listFuBenRewards != null)
        {
            listFuBenRewards.Clear();
            listFuBenRewards = null;
        }
        if (listRefreshCost != null)
        {
            listRefreshCost.Clear();
            listRefreshCost = null;
        }
        iEnterFuBenTime = 0;
    }

	/// <summary>
	/// Loads the skill manuals and the flat skill pool; like Init, the request is skipped once
	/// manuals exist.
	/// </summary>
	public static void InitMagicWeaponSkills( bool isReq, Message msg = null)
	{
		if( isReq ) 
		{         
            //如果数据已经初始化，则不需要再次请求了
            if (monster_manuals.Count > 0)
            {
                return;
            }
            msg = new Message((short)1807);
            msg.Send(); 
            MessageHandler.EnableSendingStatus(11807);
        }
		else 
		{
            short result = msg.GetShort();
            switch (result)
            {
                case 0:
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("初始化法宝技能失败(错误码:-1)"), Color.red));
                    return;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("初始化法宝技能失败,服务器错误(错误码:-2)"), Color.red));
                    return;
            }

            //读取法宝技能信息
            monster_manuals.Clear();
            // The reply holds the manual count, then for each manual its id, name, icon, required
            // level and skills, then the equipped skill id and the skill cool-down.
            short mm_size = msg.GetShort();
            for(int i=0;i<mm_size;i++)
            {
                MonsterManual mm=new MonsterManual();
                mm.id=msg.GetInt();
                mm.name=msg.GetString();
                mm.icon_file=msg.GetString();
                mm.req_level=msg.GetShort();
                short ms_size=msg.GetShort();
                for(int j=0;j<ms_size;j++)
                {
                    MagicWeaponSkill ms=new MagicWeaponSkill();
                    ms.id = msg.GetInt();
                    ms.level = msg.GetInt();
                    ms.real_id = msg.GetInt();
                    ms.real_level = msg.GetInt();
                    ms.name = msg.GetString();
                    ms.icon_file = msg.GetString();
                    ms.upgrade_req_level = msg.GetInt();
                    ms.current_desc = msg.GetString();
                    ms.next_desc = msg.GetString();
                    ms.upgrade_prop_id = msg.GetInt();
                    ms.upgrade_prop_name = msg.GetString();
                    ms.upgrade_prop_icon = msg.GetString();
                    ms.upgrade_prop_quality = msg.GetByte();
                    ms.upgrade_prop_count = msg.GetInt();
                    mm.skills.Add(ms);

                    // The pool is not cleared here. If a skill id appears in more than one manual,
                    // the later one replaces the pool entry, so the pool holds the last instance
                    // read while earlier manuals keep their own objects.
                    if (skill_pool.ContainsKey(ms.id))
                    {
                        skill_pool[ms.id] = ms;
                    }
                    else
                    {
                        skill_pool.Add(ms.id, ms);
                    }
                }

                monster_manuals.Add(mm);
            }

            // Read after all manuals; this skill_cd overwrites any value set by Feed.
            equip_skill_id = msg.GetInt();
            skill_cd = msg.GetInt();
        }
	}

    public static void UpgradeMagicWeaponSkill(bool isReq, int skill_id, Message msg = null)
    {
        if (isReq)
        {
            // The request carries only the skill id.
            msg = new Message((short)1808);
            msg.PutInt(skill_id);
            msg.Send();
            MessageHandler.EnableSendingStatus(11808);
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case 0:
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("升级技能失败(错误码:-1)"), Color.red));
                    return;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("升级技能失败,服务器错误(错误码:-2)"), Color.red));
                    return;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("道具不足，无法升级"), Color.red));
                    return;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("角色等级不足，无法升级"), Color.red));
                    return;
                case -5:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("该技能已达满级"), Color.red));
                    return;
                case -6:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("该技能未领悟，无法升级"), Color.red));
                    return;
            }
            
            // An id missing from the pool is logged and the rest of the reply is left unread.
            skill_id = msg.GetInt();
            if (!skill_pool.ContainsKey(skill_id))
            {
                Debuger.Log("UpgradeMagicWeaponSkill()服务端返回了一个错误的技能ID:" + skill_id);
                return;
            }
            // Fields are written into the pooled object in place, so any manual holding that same
            // instance sees the new values; the id stays unchanged.
            MagicWeaponSkill ms = skill_pool[skill_id];
            ms.level = msg.GetInt();
            ms.real_id = msg.GetInt();
            ms.real_level = msg.GetInt();
            ms.name = msg.GetString();
            ms.icon_file = msg.GetString();
            ms.upgrade_req_level = msg.GetInt();
            ms.current_desc = msg.GetString();
            ms.next_desc = msg.GetString();
            ms.upgrade_prop_id = msg.GetInt();
            ms.upgrade_prop_name = msg.GetString();
            ms.upgrade_prop_icon = msg.GetString();
            ms.upgrade_prop_quality = msg.GetByte();
            ms.upgrade_prop_count = msg.GetInt();
        }
    }

    public static void EquipSkill(bool isReq, int skill_id, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message((short)1809);
            msg.PutInt(skill_id);
            msg.Send();
            MessageHandler.EnableSendingStatus(11809);
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case 0:
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("装备技能失败(错误码:-1)"), Color.red));
                    return;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("装备技能失败,服务器错误(错误码:-2)"), Color.red));
                    return;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, S._("该技能未领悟，无法装备"), Color.red));
                    return;
            }

            // The equipped id comes from the reply: a value above 0 fills the weapon skill slot,
            // and any other value empties it.
            equip_skill_id = msg.GetInt();
            if (PlayerManager.playerSkills != null)
            {
                // That slot is playerSkills[6], so the array needs more than six entries;
                // otherwise only equip_skill_id changes.
                if (PlayerManager.playerSkills.Length > 6)
                {
                    if (equip_skill_id > 0)
                    {
                        // The dictionary indexer needs equip_skill_id to be in skill_pool, which
                        // InitMagicWeaponSkills fills.
                        MagicWeaponSkill ms = skill_pool[equip_skill_id];
                        PlayerSkill playerSkill = PlayerManager.playerSkills[6];
                        if (playerSkill.texPicture)
                        {
                            // The old icon is released before the slot's name, icon, ids, levels
                            // and descriptions are overwritten from the pooled skill.
                            Resource.FreeIcon(playerSkill.strName);
                        }
                        playerSkill.iCurrState = 3;
                        playerSkill.strName = ms.name;
                        playerSkill.strIcon = ms.icon_file;
                        playerSkill.iBaseSkill = ms.id;
                        playerSkill.iBaseLevel = ms.level;
                        playerSkill.iRealSkill = ms.real_id;
                        playerSkill.iRealLevel = ms.real_level;
                        playerSkill.strDes = ms.current_desc;
                        playerSkill.strNextDes = ms.next_desc;
                        // The new icon is loaded now and stays held by the slot until the next
                        // equip or unequip.
                        playerSkill.texPicture = Resource.GetIcon(playerSkill.strIcon, 1, 1, false, false);
                        
						// The slot's cool-down is the shared SkillCD.
						playerSkill.fColdTime = MagicWeaponManager.SkillCD;

                        // Skill visuals are loaded only when the fight manager does not know the
                        // skill yet.
                        if (!FightManager.Instance.GetSkill(equip_skill_id))
                        {
                            Control.skillManager.LoadSkillVisual(equip_skill_id);
						}

						//提示用户召唤法宝
						if(MagicWeaponManager.current_summoned_weapon < 1)
						{
							// Shown when current_summoned_weapon is below 1, which includes -1,
							// the value for no weapon.
							Control.guiManager.OpenGUI(new ShowInfoGUI(S._("技能装备成功,召唤法宝后方可释放技能!"), null));
						}
                    }
                    else
                    {
                        // Unequip path: releases the icon, then blanks every field of slot 6 and
                        // sets its state to 1.
                        PlayerSkill playerSkill = PlayerManager.playerSkills[6];
                        if (playerSkill.texPicture)
                        {
                            Resource.FreeIcon(playerSkill.strName);
                        }
                        playerSkill.iCurrState = 1;
                        playerSkill.strName = string.Empty;
                        playerSkill.strIcon = string.Empty;
                        playerSkill.iBaseSkill = 0;
                        playerSkill.iBaseLevel = 0;
                        playerSkill.iRealSkill = 0;
                        playerSkill.iRealLevel = 0;
                        playerSkill.strDes = string.Empty;
                        playerSkill.strNextDes = string.Empty;
                        playerSkill.texPicture = null;
                    }
                }
            }
        }
    }

    #endregion

	/// <summary>
	/// Load callback for the weapon effect assets requested by Init.
	/// </summary>
	private class MagicWeaponEffectAssetEvent:IAssetEvent
	{
		public MagicWeaponEffectAssetEvent(string file_name):base(file_name)
		{

		}
		public override bool OnAssetLoad(Asset asset)
		{
			// A loaded asset is added to the shared list that Init checks before asking for the
			// same asset again.
			weapon_effect_assets.Add(asset);
			return true;
		}

		/// <summary>
		/// Failures are ignored, so the asset stays out of the list and the next Init requests it
		/// again.
		/// </summary>
		public override void OnAssetLoadFailed (string error){}
	}
	/// <summary>
	/// Filled only by OnAssetLoad; Reset leaves it as is.
	/// </summary>
	private static List<Asset> weapon_effect_assets=new List<Asset>();

    #region 八卦副本类
    /// <summary>
    /// One reward entry as parsed by InitFuBenReward; texIcon holds the icon loaded from strIcon
    /// until a refresh or sweep releases it.
    /// </summary>
    public class FuBenReward
    {
        public int iBuWei;              //副本通关部位（刀枪剑戟斧钩叉锤鞭）
        public int iPropsId;            //职业图纸模版ID/道具ID
        public int iPropsSecondType;    //职业图纸品质(目前不发该数据)/道具副类型
        public int iNum;                //道具数量
        public int iQuality;            //装备品质
        public string strIcon;          //道具图标
        public Texture2D texIcon;       //道具图标
        public bool isNeed;
    }

    /// <summary>
    /// One refresh cost row, replaced whole on an initial request; iLeftTime is lowered locally by
    /// InitFuBenReward after each successful refresh of iType.
    /// </summary>
    public class RefreshCost
    {
        public int iType;               //刷新类型（1-7为有效值）
        public int iCostMoneyType;      //货币类型
        public int iCostValue;          //需要花费的数量
        public int iQuality;            //刷新品质(该值暂时只对类型1-3有效，其余固定，1-3为0为普通，特殊1-3，大侠1-3)
        public int iLeftTime;           //剩余刷新次数
        public int iNeedPlayerLevel;    //等级限制
    }
    #endregion
}
