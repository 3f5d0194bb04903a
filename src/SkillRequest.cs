/*
 * Asset-load callback that reads the asset name as a numeric skill id and hands the loaded Skill
 * to the skill manager.
 */
using UnityEngine;

public class SkillRequest : IAssetEvent
{
    public SkillRequest(string assetName)
        : base(assetName)
	{
	}
	
	public override bool OnAssetLoad(Asset asset)
	{
        int skillId = int.Parse(AssetName);
        Control.skillManager.FinishLoadSkillResData(skillId, (Skill)asset.main_asset);
		return true;
	}
	
	public override void OnAssetLoadFailed(string error)
	{
	}
}
