/*
 * Holds one collection activity's data as plain fields: its time text, countdown, description, and
 * entries that pair reward items with needed items, an icon, and per-player and world remaining
 * counts.
 */
using UnityEngine;

public class CollectionActivity  {
	
	public string activityTime;
	
	public float leftTime;//活动到倒计时时间差
	
	public string activityDesc;
	
	public Collection [] collections;
	
	public class Collection{
		public int id;
		
		public byte type; 
		public string title;
		
		public string icon;//icon名称
		
		public Texture2D iconTex;
		
		public Reward[] award;//奖励物品
		
		public int totalCount;//剩余总领取次数(客户端人物重置后) 
		public int leftCount;	//剩余领取次数
		public int serverLeftCount;//世界领取剩余次数
		public Reward[] collectNeeds;//需求的物品
	}
}
