/*
 * Loads the area table into memory and files each area by scene, either as a safe zone
 * (fixed-radius type) or as a region (any other type). It then builds GameObjects for the current
 * scene's areas. LoadAllAreaData must run first, because the init methods and BuildSafezoneGo(int)
 * read only the maps it fills. BuildSafezoneGo adds a mesh and one shared, lazily created material
 * to each safe zone.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// 地图安全区域管理模块
/// </summary>
public static class FieldManager
{
	/// <summary>
	/// 所有安全区域
	/// </summary>
	private static Dictionary<int, FieldArea> all_area_map = new Dictionary<int, FieldArea>();
	/// <summary>
	/// 场景 - 安全区列表
	/// </summary>
	private static Dictionary<int, List<FieldArea>> scene_safezone_map = new Dictionary<int, List<FieldArea>>();
	/// <summary>
	/// 场景 - 战斗区列表
	/// </summary>
	private static Dictionary<int, List<FieldArea>> scene_region_map = new Dictionary<int, List<FieldArea>>();

    /// <summary>
    /// Created on the first safe zone build and reused by every later safe zone renderer through
    /// sharedMaterial.
    /// </summary>
    public static Material SafeZoneMaterial = null;

	// 加载guanqia_anquanqu表
	public static void LoadAllAreaData()
	{
        // Emptying all three maps first makes a reload replace the data instead of appending to
        // it, so the Add below does not meet ids from an earlier load.
        Clear();

        FileIO textAsset = Resource.ReadTable("ti_guanqia_anquanqu.dat", true);
		if (textAsset != null)
		{
			try
			{
				// The row count is read as a short. Each row then follows in a fixed order: scene
				// id, id, type byte, start flag byte, name, three center floats, size x, size z.
				// Reading out of this order would misalign every later field.
				int id_num = textAsset.GetShort(); // 行数
                Debuger.Log("LoadAllAreaData【ti_guanqia_anquanqu表】 = " + id_num);
                for (int i = 0; i < id_num; i++)
				{
					FieldArea area_data			= new FieldArea();
					area_data.scene_id			= textAsset.GetInt(); // 场景ID
					area_data.id				= textAsset.GetInt(); // ID
					area_data.type				= (AreaType)textAsset.GetByte(); // 类型
					area_data.start_flag		= (AreaStartFlag)textAsset.GetByte(); // 启动状态
					area_data.name				= textAsset.GetString(); // 名称
					area_data.center.x			= textAsset.GetFloat(); // x
					area_data.center.y			= textAsset.GetFloat(); // y
					area_data.center.z			= textAsset.GetFloat(); // z
					area_data.size_x			= textAsset.GetFloat(); // 尺寸X
					area_data.size_z			= textAsset.GetFloat(); // 尺寸Z

					// Ids must be unique across the whole table, since Dictionary.Add throws on a
					// repeated key.
					all_area_map.Add(area_data.id, area_data);

                    // Only the fixed-radius type goes to the safe zone map; every other type is
                    // treated as a region.
                    if (area_data.type == AreaType.AreaFixedSafeRadius)
                    {
                        if (!scene_safezone_map.ContainsKey(area_data.scene_id))
                            scene_safezone_map.Add(area_data.scene_id, new List<FieldArea>());
                        List<FieldArea> list = scene_safezone_map[area_data.scene_id];
                        list.Add(area_data);
                    }
                    else
                    {
                        if (!scene_region_map.ContainsKey(area_data.scene_id))
                            scene_region_map.Add(area_data.scene_id, new List<FieldArea>());
                        List<FieldArea> list = scene_region_map[area_data.scene_id];
                        list.Add(area_data);
					}
				}
			}
			catch (IOException ex)
			{
				textAsset.Close();
				Debuger.LogError(ex);
			}
		}
	}

    // 归零
    public static void Clear()
    {
        all_area_map.Clear();
        scene_safezone_map.Clear();
        scene_region_map.Clear();
    }

    // 生成场景的区域列表
    public static void InitSceneRegion()
    {
        // The current scene's base id picks the list, so the scene core instance must exist and
        // the table must be loaded.
        int scene_id = ComponentEngine.DomeSceneCore.Instance.iBaseId;
        if (!scene_region_map.ContainsKey(scene_id)) return;

        List<FieldArea> region_list = scene_region_map[scene_id];
        for (int i = 0; i < region_list.Count; ++i)
        {
            GameObject region_go = new GameObject("SceneRegion->" + region_list[i].center);
            // Layer 2 is Unity's built-in Ignore Raycast layer.
            region_go.layer = 2; // 忽略射线设置
            region_go.transform.position = region_list[i].center;
            RegionState regionState = region_go.AddComponent<RegionState>();
            regionState.region_info = region_list[i];
            // A positive size_z picks a rectangle, so size_x 10 and size_z 6 give a 10 by 6 square
            // zone. A size_z of 0 or less picks a circle.
            if (region_list[i].size_z > 0)
            {
                regionState.SetShapeSize(EZoneShape.Zone_Square, new Vector2(region_list[i].size_x, region_list[i].size_z));
            }
            else
            {
                regionState.SetShapeSize(EZoneShape.Zone_Circular, new Vector2(region_list[i].size_x, region_list[i].size_z));
            }
        }
    }

    // 初始化常驻安全区
    public static void InitSceneFixedSafeZone()
    {
        int scene_id = ComponentEngine.DomeSceneCore.Instance.iBaseId;
        if (!scene_safezone_map.ContainsKey(scene_id)) return;

        List<FieldArea> safezone_list = scene_safezone_map[scene_id];
        for (int i = 0; i < safezone_list.Count; ++i)
        {
            // Zones without the default-start flag are left for BuildSafezoneGo(int) to activate
            // on demand.
            if (safezone_list[i].start_flag == AreaStartFlag.AreaDefaultStart)
            {
                BuildSafezoneGo(safezone_list[i]);
            }
        }
    }

    // 手动激活一个安全区域
    public static GameObject BuildSafezoneGo(int safe_zone_id)
    {
        // Returns null for an id that is not in the table, so callers must check the result.
        if (false == all_area_map.ContainsKey(safe_zone_id)) return null;
        return BuildSafezoneGo(all_area_map[safe_zone_id]);
    }

    // 生成一个安全区域
    public static GameObject BuildSafezoneGo(FieldArea safe_zone)
    {
        GameObject safe_zone_go = new GameObject("safezones->" + safe_zone.center);
        // SafeZoneState.Start later sets layer 10, so this layer holds only until that component
        // starts.
        safe_zone_go.layer = 2; // 忽略射线设置
        safe_zone_go.transform.position = safe_zone.center;
        SafeZoneState safeZoneState = safe_zone_go.AddComponent<SafeZoneState>();
        safeZoneState.safezone_info = safe_zone;

        Mesh safezone_mesh = null;
        // Uses the same shape rule as regions. A positive size_z gives a box mesh of size_x by
        // size_z; otherwise the mesh is a circle built from size_x.
        if (safe_zone.size_z > 0)
        {
            safeZoneState.SetShapeSize(EZoneShape.Zone_Square, new Vector2(safe_zone.size_x, safe_zone.size_z));
            safezone_mesh = Graphics.Generate3dSquareMesh(new Vector3(safe_zone.size_x, 4, safe_zone.size_z));
        }
        else
        {
            safeZoneState.SetShapeSize(EZoneShape.Zone_Circular, new Vector2(safe_zone.size_x,safe_zone.size_z));
            safezone_mesh = Graphics.Generate3dCircularMesh(safe_zone.size_x, 4);
        }

        MeshFilter safezone_filter = safe_zone_go.AddComponent<MeshFilter>();
        safezone_filter.mesh = safezone_mesh;

        // Unity's bool test on a material also counts a destroyed material as missing, so the
        // material is rebuilt in that case too.
        if (!SafeZoneMaterial)
        {
            SafeZoneMaterial = new Material(Shader.Find("TalraLia/SafeZone"));
            SafeZoneMaterial.SetTexture("_MainTex", Resources.Load<Texture2D>("safe_zone"));
            SafeZoneMaterial.SetColor("_TintColor", new Color(0.106f, 0.247f, 0.909f, 1.0f));
        }

        MeshRenderer safeZoneMeshRender = safe_zone_go.AddComponent<MeshRenderer>();
        safeZoneMeshRender.sharedMaterial = SafeZoneMaterial;

        return safe_zone_go;
    }
}
