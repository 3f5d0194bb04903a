/*
 * Queues visual effects and sounds with their request time and drives them from Update and
 * LateUpdate. An effect's model is requested once its start_point has passed and is parented to a
 * bone or the target when loaded. It is detached after binding_time and destroyed once valid_time
 * has passed since start_point. Sounds wait for their own start_point and are then handed to the
 * audio manager. The finished flag is the state shared with asynchronous loads, letting a late
 * load discard itself.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ComponentEngine
{
	/// <summary>
	/// Plays effect models and their sounds on units: each effect is loaded when its start point
	/// comes, follows its bone for binding_time and is destroyed after valid_time.
	/// </summary>
	public class VisualManager
	{
		private const float SPECIAL_EFFECT_TIME = 3f;

		private class PlayingEffect
		{
			public VisualEffect effect;
			public Transform target;
			public Dictionary<string, Transform> bones;
			public float scale;
			public float startTime;
			/// <summary>
			/// requested guards against loading twice; finished tells a late load that the effect
			/// is gone.
			/// </summary>
			public bool requested;
			public bool finished;
			public GameObject model;
		}

		private class PendingSound
		{
			public SoundEffect sound;
			public float startTime;
		}

		private class EffectRequest : IAssetEvent
		{
			private PlayingEffect playing;

			public EffectRequest(PlayingEffect playing)
				: base(playing.effect.asset)
			{
				this.playing = playing;
			}

			public override bool OnAssetLoad(Asset asset)
			{
				// A load that arrives after the effect expired, was freed or lost its target is
				// refused, so no orphan model is made.
				if (playing.finished || playing.target == null || asset.main_asset == null)
				{
					return false;
				}
				GameObject model = Object.Instantiate(asset.main_asset) as GameObject;
				if (model == null)
				{
					return false;
				}
				Transform bone = null;
				string binding = playing.effect.binding;
				// The caller's bone map is tried first, then a search of the target's body by
				// name; without a match the model hangs on the target itself.
				if (playing.bones != null && binding != null && playing.bones.ContainsKey(binding))
				{
					bone = playing.bones[binding];
				}
				else if (!string.IsNullOrEmpty(binding))
				{
					GameObject go = Utils.GetBodyBone(playing.target.gameObject, binding);
					if (go != null)
					{
						bone = go.transform;
					}
				}
				model.transform.parent = bone != null ? bone : playing.target;
				model.transform.localPosition = playing.effect.offset;
				model.transform.localRotation = Quaternion.Euler(playing.effect.euler);
				// Effect scale and call scale multiply: 2 and 0.5 give unit size.
				model.transform.localScale = Vector3.one * (playing.effect.scale * playing.scale);
				playing.model = model;
				return true;
			}

			public override void OnAssetLoadFailed(string error)
			{
			}
		}

		private List<PlayingEffect> effects = new List<PlayingEffect>();
		private List<PendingSound> sounds = new List<PendingSound>();

		public static VisualManager Instance
		{
			get { return DomeSceneCore.effectManager; }
		}

		public void PlayVisualEffect(Dictionary<string, Transform> bones, Transform target, VisualEffect effect, VisualType type, float scale = 1f)
		{
			if (target == null || effect == null || string.IsNullOrEmpty(effect.asset) || effect.asset == "-1")
			{
				return;
			}
			PlayingEffect playing = new PlayingEffect();
			playing.effect = effect;
			playing.target = target;
			playing.bones = bones;
			playing.scale = scale;
			playing.startTime = Time.time;
			effects.Add(playing);
		}

		public void PlayEffectBundle(Transform target, Dictionary<string, Transform> bones, EffectBundle bundle, VisualType type, float scale)
		{
			if (bundle == null)
			{
				return;
			}
			PlayVisualEffect(bones, target, bundle.visual, type, scale);
			if (bundle.sound != null && !string.IsNullOrEmpty(bundle.sound.asset) && bundle.sound.asset != "-1"
				&& Random.value < bundle.fSoundProbability)
			{
				PendingSound pending = new PendingSound();
				pending.sound = bundle.sound;
				pending.startTime = Time.time;
				sounds.Add(pending);
			}
		}

		public void PlaySpecialEffectBundle(Transform target, string visual, string sound)
		{
			VisualEffect effect = new VisualEffect();
			effect.asset = visual;
			effect.valid_time = SPECIAL_EFFECT_TIME;
			effect.binding_time = SPECIAL_EFFECT_TIME;
			PlayVisualEffect(null, target, effect, VisualType.EOther);
			if (!string.IsNullOrEmpty(sound))
			{
				Control.audioManager.PlaySound(sound);
			}
		}

		public void Update()
		{
			float now = Time.time;
			// Walking backwards lets RemoveAt drop entries without skipping the next one.
			for (int i = effects.Count - 1; i >= 0; i--)
			{
				PlayingEffect playing = effects[i];
				// Example: start_point 0.5 and valid_time 2 mean the model is requested 0.5 s
				// after the call and destroyed 2.5 s after it.
				float shown = now - playing.startTime - playing.effect.start_point;
				if (shown < 0f)
				{
					continue;
				}
				if (!playing.requested)
				{
					playing.requested = true;
					Control.assetManager.LoadAsset(new EffectRequest(playing), null);
				}
				if (shown >= playing.effect.valid_time)
				{
					playing.finished = true;
					if (playing.model != null)
					{
						Object.Destroy(playing.model);
					}
					effects.RemoveAt(i);
				}
			}
			for (int i = sounds.Count - 1; i >= 0; i--)
			{
				PendingSound pending = sounds[i];
				if (now - pending.startTime >= pending.sound.start_point)
				{
					// Looping sounds pass their positive valid_time, or -1 if none is set;
					// one-shot sounds pass 0.
					float remain = pending.sound.is_loop ? (pending.sound.valid_time > 0f ? pending.sound.valid_time : -1f) : 0f;
					Control.audioManager.PlaySound(pending.sound.asset, 0f, remain);
					sounds.RemoveAt(i);
				}
			}
		}

		public void LateUpdate()
		{
			float now = Time.time;
			foreach (PlayingEffect playing in effects)
			{
				// After binding_time the model is unparented, leaving it where it is in the world
				// instead of following the bone.
				if (playing.model != null && playing.model.transform.parent != null
					&& now - playing.startTime - playing.effect.start_point >= playing.effect.binding_time)
				{
					playing.model.transform.parent = null;
				}
			}
		}

		public void Free()
		{
			foreach (PlayingEffect playing in effects)
			{
				// Marking each effect finished makes loads still in flight discard themselves.
				playing.finished = true;
				if (playing.model != null)
				{
					Object.Destroy(playing.model);
				}
			}
			effects.Clear();
			sounds.Clear();
		}
	}
}
