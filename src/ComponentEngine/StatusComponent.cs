/*
 * Shows a unit's damage stage by activating one of three optional child models and playing effects
 * at a base transform, keyed by a status code. Init binds the base transform and ignores null.
 * Damage and havoc both play the damage effect. Death hides the whole base model and plays the
 * death effect.
 */
using UnityEngine;

namespace ComponentEngine {
	public sealed class StatusComponent : DomeComponent {
		public enum EStatus : short {
			ENormal = 0,
			EDamage,
			EHavoc,
			EDie = -1,
		}
		
		private Transform baseModel;
		
		private Transform normal_model;
		private Transform damage_model;
		private Transform havoc_model;
		
		
		private EffectBundle iDamageVisual;
		private EffectBundle iDeathVisual;
		
		
		public StatusComponent() {
		}
		/// <summary>
		/// The short is cast to the enum, and a code outside the four values changes nothing. Every
		/// case except normal needs baseModel and the matching effect bundle set first.
		/// </summary>
		public void ModifyStatus(short status) {
			switch((EStatus)status) {
			case EStatus.ENormal:
				if(normal_model != null) {
					normal_model.gameObject.SetActive(true);
				}
				if(damage_model != null) {
					damage_model.gameObject.SetActive(false);
				}
				if(havoc_model != null) {
					havoc_model.gameObject.SetActive(false);
				}
				break;
			case EStatus.EDamage:
				VisualManager.Instance.PlayVisualEffect(null, baseModel.transform, iDamageVisual.visual, VisualType.EOther, 1.0f);
				if(normal_model != null) {
					normal_model.gameObject.SetActive(false);
				}
				if(damage_model != null) {
					damage_model.gameObject.SetActive(true);
				}
				if(havoc_model != null) {
					havoc_model.gameObject.SetActive(false);
				}
				break;
			case EStatus.EHavoc:
				VisualManager.Instance.PlayVisualEffect(null, baseModel.transform, iDamageVisual.visual, VisualType.EOther, 1.0f);
				if(normal_model != null) {
					normal_model.gameObject.SetActive(false);
				}
				if(damage_model != null) {
					damage_model.gameObject.SetActive(false);
				}
				if(havoc_model != null) {
					havoc_model.gameObject.SetActive(true);
				}
				break;
			case EStatus.EDie:
				// Deactivating the base hides every child model at once, and the death effect
				// still plays at its transform.
				baseModel.gameObject.SetActive(false);
				VisualManager.Instance.PlayVisualEffect(null, baseModel.transform, iDeathVisual.visual, VisualType.EOther, 1.0f);
				break;
			}
		}
		public void Init(Transform ob) {
			if(ob == null) {
				return;
			}
			baseModel = ob;
		}
		
		public void SetDamageVisual(EffectBundle ef) {
			iDamageVisual = ef;
		}
		public void SetDeathVisual(EffectBundle ef) {
			iDeathVisual = ef;
		}
	}
}
