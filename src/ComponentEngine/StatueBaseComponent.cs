/*
 * Loads a statue model for a unit and plays it through three stages driven by the unit's health.
 * StatueExtraRequest instantiates the loaded asset and hands the object to the component, and a
 * failed load does nothing. OnLoadGameObject places the model on the terrain under the unit, lifts
 * the unit by the collider height, and stops the model's animation. Updated plays a one-shot clip
 * when health drops below half, another on death, and then fades and destroys the model.
 * Deactivation destroys the model and unloads the asset.
 */
using UnityEngine;
using System;

namespace ComponentEngine {
public class StatueExtraRequest : IAssetEvent {
	private StatueBaseComponent statue_component;

	public StatueExtraRequest(string assetName, StatueBaseComponent statue_unit) : base(assetName) {
		statue_component = statue_unit;
	}

	/// <summary>
	/// Returning true reports that the load was handled.
	/// </summary>
	public override bool OnAssetLoad(Asset asset) {
		var go = UnityEngine.Object.Instantiate(asset.main_asset) as GameObject;
		statue_component.OnLoadGameObject(go);
		return true;
	}

	public override void OnAssetLoadFailed(string error) {
	}
}

public class StatueBaseComponent : DomeComponent,DomeInterface,DomeSceneUpdateEvent {
	private enum StatueStatus {
		Initial,
		Damaged,
		Broke,
	}

	private StatueStatus status;
	private string model_file = string.Empty;	
	private bool freeze_animation;
	private GameObject statue_gameObject;	

	public StatueBaseComponent() {
	}

	public override void Activated() {
		base.Activated();
		DomeComponentMeta.RegistryObject(this);
	}

	public override void Deactivated() {
		// The model is destroyed before unregistering, and the asset is unloaded last.
		if(statue_gameObject) {
			UnityEngine.Object.DestroyImmediate(statue_gameObject);
		}
		DomeComponentMeta.UnRegistryObject(this);
		base.Deactivated();

		AssetManager.Instance.UnLoadAsset(model_file, false);
	}

	/// <summary>
	/// The file name is stored so Deactivated can unload the same asset later.
	/// </summary>
	public void SetModel(string model_file, bool freeze_animation) {
		this.model_file = model_file;
		this.freeze_animation = freeze_animation;

		AssetManager.Instance.LoadAsset(new StatueExtraRequest(model_file, this), Resource.S_DIR + "a/");
	}

	/// <summary>
	/// Reads unit position and rotation, so the unit must already be attached. Without a collider,
	/// the unit is only snapped to the terrain.
	/// </summary>
	public void OnLoadGameObject(GameObject go) {
		Vector3 trans = unit.Transform.position;
		Utils.GetTerrainPos(ref trans);
		go.transform.position = trans;
		go.transform.rotation = unit.Transform.rotation;
		if(go.collider) {
			unit.Transform.position = trans + Vector3.up * go.collider.bounds.size.y;
		}
		else {
			unit.Transform.position = trans;
		}

		if(freeze_animation) {
			unit.Action.FreezeAnimation("daiji3", 0.75f);
		}

		// Looks on the root first and then in the children.
		statue_model_animation = go.GetComponent<UnityEngine.Animation>();
		if(!statue_model_animation) {
			statue_model_animation = go.GetComponentInChildren<UnityEngine.Animation>();
		}		
		if(statue_model_animation) {
			statue_model_animation.Stop();
		}
		statue_gameObject = go;
	}

	private DomeUnitCore unit { get { return (DomeUnitCore)Entity; } }

	private Animation statue_model_animation;

	private float start_dead_time = -1;

	public void Updated(DomeSceneCore scene) {
		switch(status) {
		case StatueStatus.Initial:
			// The first animation state whose name contains the given fragment is played once; the
			// stage advances even if the model has no animation.
			if(unit.CombatPart.CurrHpRatio < 0.5f) {				
				if(statue_model_animation) {
					foreach(AnimationState name in statue_model_animation) {
						if(name.name.Contains("posun")) {
							string clip = name.name;
							name.wrapMode = UnityEngine.WrapMode.Once;
							statue_model_animation.Play(clip);
							break;
						}
					}
				}
				status = StatueStatus.Damaged;
			}
			break;
		case StatueStatus.Damaged:
			// Either the dead flag or non-positive hp ends this stage.
			if(unit.IsDead || unit.CombatPart.iCurrHp <= 0) {
				if(statue_model_animation) {
					foreach(AnimationState name in statue_model_animation) {
						if(name.name.Contains("posui")) {
							string clip = name.name;
							name.wrapMode = UnityEngine.WrapMode.Once;
                            statue_model_animation.Play(clip);
							break;
						}
					}
				}
				status = StatueStatus.Broke;
				start_dead_time = Time.time;
			}
			break;
		case StatueStatus.Broke:
			// After a one-second delay, alpha falls over the next second. For example, 1.5 s after
			// death the alpha is 0.5, and at 2 s the model is destroyed.
			if(statue_gameObject && Time.time - start_dead_time > 1.0f) {
				float fade_value = Mathf.Clamp01(Time.time - start_dead_time - 1.0f);
				if(statue_gameObject.renderer) {
					statue_gameObject.renderer.material.shader = Shader.Find("TalraLia/Transparent/Diffuse");
					statue_gameObject.renderer.material.color = new Color(statue_gameObject.renderer.material.color.r, statue_gameObject.renderer.material.color.g, statue_gameObject.renderer.material.color.b, 1.0f - fade_value);
				}
				if(fade_value == 1.0f) {
					UnityEngine.Object.DestroyImmediate(statue_gameObject);
				}
			}
			break;
		}
	}
}

}
