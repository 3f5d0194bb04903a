using System;
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

/// <summary>
/// Shows the unit's magic weapon model on its "MagicWeapon" node; a null model removes it.
/// </summary>
public class MagicWeaponComponent : DomeComponent
{
	private class ModelRequest : IAssetEvent
	{
		private MagicWeaponComponent owner;

		public ModelRequest(string asset_name, MagicWeaponComponent owner) : base(asset_name)
		{
			this.owner = owner;
		}

		public override bool OnAssetLoad(Asset asset)
		{
			if (owner.model_file != AssetName)
				return false;
			owner.Attach(UnityEngine.Object.Instantiate(asset.main_asset) as GameObject);
			return true;
		}

		public override void OnAssetLoadFailed(string error)
		{
		}
	}

	private string model_file;
	private GameObject model;
	public int level;

	public void SetModel(string model_file, int level)
	{
		this.level = level;
		if (model_file == this.model_file)
			return;
		Clear();
		this.model_file = string.IsNullOrEmpty(model_file) || model_file == "-1" ? null : model_file;
		if (this.model_file != null)
			AssetManager.Instance.LoadAsset(new ModelRequest(this.model_file, this), Resource.S_DIR + "a/");
	}

	private void Attach(GameObject go)
	{
		if (go == null || Entity == null || Entity.Transform == null)
			return;
		Transform node = Entity.Transform.Find("MagicWeapon");
		go.transform.parent = node != null ? node : Entity.Transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		model = go;
	}

	private void Clear()
	{
		if (model != null)
			UnityEngine.Object.Destroy(model);
		model = null;
		model_file = null;
	}

	public override void Deactivated()
	{
		Clear();
	}
}

/// <summary>
/// The mount a unit rides: the rider sits on the mount model, which then carries the movement.
/// </summary>
public class MountComponent : DomeComponent
{
	public GameObject mount_node;

	public GameObject GameObject { get { return mount_node; } }

	public Transform Transform { get { return mount_node != null ? mount_node.transform : null; } }

	public CharacterController Controller
	{
		get { return mount_node != null ? mount_node.GetComponent<CharacterController>() : null; }
	}

	/// <summary>
	/// Puts the mount where the rider stands, with the rider's collision radius, and seats the rider.
	/// </summary>
	public void SetModel(GameObject model, string skin_tex, float radius)
	{
		if (mount_node != null && mount_node != model)
			Unseat();
		mount_node = model;
		Transform rider = Entity.Transform;
		model.transform.position = rider.position;
		model.transform.rotation = rider.rotation;
		CharacterController cc = model.GetComponent<CharacterController>();
		if (cc == null)
			cc = model.AddComponent<CharacterController>();
		cc.radius = radius;
		if (!string.IsNullOrEmpty(skin_tex))
			Utils.ChangeSkinTexture(model, Resource.GetIcon(skin_tex));
		rider.parent = model.transform;
		rider.localPosition = Vector3.zero;
		rider.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// The rider is set down where the mount stands and the mount model goes.
	/// </summary>
	private void Unseat()
	{
		Transform rider = Entity.Transform;
		if (rider != null && mount_node != null)
		{
			rider.parent = null;
			rider.position = mount_node.transform.position;
			rider.rotation = mount_node.transform.rotation;
		}
		if (mount_node != null)
			UnityEngine.Object.Destroy(mount_node);
		mount_node = null;
	}

	public override void Deactivated()
	{
		Unseat();
	}
}

/// <summary>
/// The wings a unit wears, hung on the unit.
/// </summary>
public class WingComponent : DomeComponent
{
	public GameObject wing_node;

	public void SetModel(GameObject model)
	{
		if (wing_node != null && wing_node != model)
			UnityEngine.Object.Destroy(wing_node);
		wing_node = model;
		model.transform.parent = Entity.Transform;
		model.transform.localPosition = Vector3.zero;
		model.transform.localRotation = Quaternion.identity;
	}

	public void SetModelActive(bool active)
	{
		if (wing_node != null)
			wing_node.SetActive(active);
	}

	public override void Deactivated()
	{
		if (wing_node != null)
			UnityEngine.Object.Destroy(wing_node);
		wing_node = null;
	}
}

/// <summary>
/// Points the local player to the nearest live scene event that has spawned monsters.
/// </summary>
public class FindMonsterComponent : DomeComponent
{
	public bool hasTarget;
	public Vector3 targetPos;

	public override void Activated()
	{
		ResetPos();
	}

	public void ResetPos()
	{
		if (Entity == null || Entity.Position == null || DomeSceneCore.Instance == null)
			return;
		hasTarget = DomeSceneCore.Instance.GetNearestEventPos(Entity.Position.CurrPosition, ref targetPos);
	}
}

namespace ComponentEngine
{
	/// <summary>
	/// A unit's mark on the mini-map, dimmed while the unit is dead.
	/// </summary>
	public class PosSignComponent : DomeComponent
	{
		public bool IsDeath;
	}

	/// <summary>
	/// A unit an AI tracks, with the hatred it has caused; sorting puts the most hated first.
	/// </summary>
	public class Hatreder : IComparable<Hatreder>
	{
		public DomeUnitCore castUnit;
		public int iHaterd;

		public Hatreder(DomeUnitCore unit, int hatred)
		{
			castUnit = unit;
			iHaterd = hatred;
		}

		public int CompareTo(Hatreder other)
		{
			return other.iHaterd.CompareTo(iHaterd);
		}
	}

	/// <summary>
	/// The collider the scene casts rays against.
	/// </summary>
	public class Colobj
	{
		public GameObject gameObject;
		public Collider collider;
	}

	/// <summary>
	/// Builds scene units around loaded models and adds them to the scene.
	/// </summary>
	public static class DomeUnitBuilder
	{
		/// <summary>
		/// A full unit: position, action, combat and around-position parts.
		/// </summary>
		public static DomeUnitCore BuildUnit(int real_id, int base_id, EUnitType type, short camp, GameObject ob, int small_type)
		{
			DomeUnitCore core = new DomeUnitCore(ob);
			core.iRealId = real_id;
			core.iBaseId = base_id;
			core.uType = type;
			core.bCamp = camp;
			core.iSmallType = small_type;
			core.AddComponent<PositionComponent>().Init(core);
			core.AddComponent<ActionComponent>();
			core.AddComponent<CombatPartComponent>();
			core.AddComponent<AroundPosComponent>();
			DomeSceneCore.Instance.AddUnit(core);
			return core;
		}

		public static DomeUnitCore BuildMonsterUnit(int real_id, EUnitType type, short camp, GameObject ob, int small_type)
		{
			return BuildUnit(real_id, 0, type, camp, ob, small_type);
		}

		/// <summary>
		/// A unit that only has a place in the scene, such as a collection point.
		/// </summary>
		public static void BuildSimpleUnit(int real_id, EUnitType type, GameObject ob, int small_type)
		{
			DomeUnitCore core = new DomeUnitCore(ob);
			core.iRealId = real_id;
			core.uType = type;
			core.iSmallType = small_type;
			core.AddComponent<PositionComponent>().Init(core);
			DomeSceneCore.Instance.AddUnit(core);
		}
	}
}
