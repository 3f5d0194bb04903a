/*
 * Blends fog, ambient light, sky, lower-sky and prospect material values and lightmap pixels
 * between three WeatherData presets, one per time slot. SwitchTimeSlot either applies a preset at
 * once on the first call or starts a timed fade. SetTimePoint jumps into a fade that is already
 * partway done and blends on the spot. Update counts the fade down, starts the Switching coroutine
 * at most once per 0.005 of progress, and drives the child SkyState's TimeLine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class WeatherState : MonoBehaviour {
	/// <summary>
	/// Values index TimeManager.TimeSlotSum; Unknow matches no case in the switches, so it leaves
	/// last and next unchanged.
	/// </summary>
	public enum TimeSlot {
		Unknow = 0,
		DayTime = 1,
		Dusk = 2,
		Evening = 3,
	}
	public Renderer sky_renderer;
	public Renderer sky_under_renderer;
	public Renderer prospect_renderer;
	public WeatherData daytime;
	public WeatherData dusk;
	public WeatherData evening;

	/// <summary>
	/// Source preset of the fade; Switching reads its lightmaps, while current's textures hold the
	/// blended output.
	/// </summary>
	private WeatherData last;
	/// <summary>
	/// Target preset; while it is null, Switching does nothing.
	/// </summary>
	private WeatherData next;
	/// <summary>
	/// Working copy made once from a preset. Its lightmap textures are installed in
	/// LightmapSettings and then overwritten with blended pixels, so changes show without
	/// reassigning the lightmaps.
	/// </summary>
	private WeatherData current;

	/// <summary>
	/// Seconds left in the fade, decreased every Update and allowed to go below zero; zero or less
	/// makes Switching snap to next.
	/// </summary>
	public float fade_left_time;
	/// <summary>
	/// Length of the fade; while it is zero, Update only counts down.
	/// </summary>
	private float fade_duration;

	private TimeSlot current_slot;

	/// <summary>
	/// Set while Switching runs, so Update starts no second, overlapping pass.
	/// </summary>
	private bool is_switch = false;

	public TimeSlot CurrentTime {
		get { return current_slot; }
	}

	// Use this for initialization
	void Start () {
		// Lets SkyState turn the shadow-casting light to follow the sun or moon.
		SkyState state = GetComponentInChildren<SkyState>();
		if(state) 
		{
			state.ApplyShadow(true);
		}
	}
	
	/// <summary>
	/// Places the blend partway through current_time's slot, with left_time seconds left of
	/// TimeManager.TimeSlotSum[current_time]. It does all the lightmap work in this frame instead
	/// of spreading it over frames. It also sets fade_duration, so Update carries the fade on from
	/// here.
	/// </summary>
	public void SetTimePoint(TimeSlot current_time, TimeSlot next_time, float left_time) {

		//get last data
		switch(current_time) {
			case TimeSlot.DayTime:
				last = daytime;
				// Only the first call creates current; later calls reuse its textures as the blend
				// target.
				if(current == null) {
					current = new WeatherData(daytime);
				}
				break;
			case TimeSlot.Dusk:
				last = dusk;
				if(current == null) {
					current = new WeatherData(dusk);
				}
				break;
			case TimeSlot.Evening:
				last = evening;
				if(current == null) {
					current = new WeatherData(evening);
				}
				break;
		}

		//get next data
		switch(next_time) {
			case TimeSlot.DayTime:
				next = daytime;
				break;
			case TimeSlot.Dusk:
				next = dusk;
				break;
			case TimeSlot.Evening:
				next = evening;
				break;
		}

		// next is a field, so an Unknow next_time keeps any earlier target; the return fires only
		// when no target was ever chosen.
		if(next == null) {
			return;
		}

		//calc per, duration
		this.fade_duration = TimeManager.TimeSlotSum[current_time];
		// A slot of 100 s with 25 s left gives 0.75, squared to 0.5625, so the change starts
		// slowly and speeds up near the end.
		float per = 1f - (left_time / this.fade_duration);
		per = Mathf.Pow(per, 2f);

		//manual set lightmaps, if use lightdata will run very slow
		LightmapSettings.lightmapsMode = LightmapsMode.Single;
		// LightmapSettings gets current's textures themselves, so the later SetPixels and Apply
		// calls change what is rendered.
		int lightmap_num = current.lightmaps.Length;
		var lightmaps_data = new LightmapData[lightmap_num];
		for(int i = 0; i < lightmap_num; i++) {
			lightmaps_data[i] = new LightmapData();
			lightmaps_data[i].lightmapFar = current.lightmaps[i];
		}
		LightmapSettings.lightmaps = lightmaps_data;
		LightmapSettings.lightmapsMode = LightmapsMode.Single;

		//directly add color to RenderSettings
		RenderSettings.fogColor = Color.Lerp(last.fog_color, next.fog_color, per);
		RenderSettings.fogMode = FogMode.Linear;
		RenderSettings.fogStartDistance = last.linear_fog_start + (next.linear_fog_start - last.linear_fog_start) * per;
		RenderSettings.fogEndDistance = last.linear_fog_end + (next.linear_fog_end - last.linear_fog_end) * per;
		RenderSettings.ambientLight = Color.Lerp(last.ambient_light, next.ambient_light, per);

		//shader render sky
		if(sky_renderer != null && sky_renderer.sharedMaterial) {
			sky_renderer.sharedMaterial.SetColor("_SkyColor", Color.Lerp(last.sky_color, next.sky_color, per));
			sky_renderer.sharedMaterial.SetFloat("_StarryAplha", Mathf.Lerp(last.starry_alpha, next.starry_alpha, per));
			sky_renderer.sharedMaterial.SetColor("_CloudColor", Color.Lerp(last.cloud_color, next.cloud_color, per));
			sky_renderer.sharedMaterial.SetVector("_CloudSpeed", Vector4.Lerp(last.cloud_speed, next.cloud_speed, per));
		}

		//shader render sky under
		if(sky_under_renderer != null && sky_under_renderer.sharedMaterial) {
			sky_under_renderer.sharedMaterial.SetColor("_SkyColor", Color.Lerp(last.sky_under_color, next.sky_under_color, per));
			sky_under_renderer.sharedMaterial.SetColor("_CloudColor", Color.Lerp(last.cloud_under_color, next.cloud_under_color, per));
			sky_under_renderer.sharedMaterial.SetVector("_CloudSpeed", Vector4.Lerp(last.cloud_under_speed, next.cloud_under_speed, per));
		}

		//prospect as mesh render
		if(prospect_renderer != null && prospect_renderer.sharedMaterial) {
			prospect_renderer.sharedMaterial.SetColor("_TintColor", Color.Lerp(last.prospect_color, next.prospect_color, per));
		}

		//create middle lightmap
		for(int i=0; i < current.lightmaps.Length; i++) {
			//get cached pixels
			var to_c = next.lightmaps[i].GetPixels();
			var from_c = last.lightmaps[i].GetPixels();
			//interpolate pixels
			for(int p = 0; p < to_c.Length; p++) {
				to_c[p] = Color.Lerp(from_c[p], to_c[p], per);
			}
			//apply pixels to middle map
			current.lightmaps[i].SetPixels(to_c);
		}
		// Apply uploads the new pixels; until then the rendered lightmap keeps its old content.
		for(int i = 0; i < current.lightmaps.Length; i++) {
			current.lightmaps[i].Apply();
		}

		this.fade_left_time = left_time;
		this.current_slot = current_time;
	}

	/// <summary>
	/// Fade progress at the last start of Switching; -1 makes the first Update of a fade start one
	/// at once.
	/// </summary>
	float last_exec_per = -1f;

	/// <summary>
	/// Targets time_slot's preset. On the first call, with current still null, it applies that
	/// preset at once and sets no fade time. On later calls it only restarts the timer for duration
	/// seconds and leaves the blending to Update and Switching.
	/// </summary>
	public void SwitchTimeSlot(TimeSlot time_slot, float duration) {
		switch(time_slot) {
		case TimeSlot.DayTime:
			next = daytime;
			break;
		case TimeSlot.Dusk:
			next = dusk;
			break;
		case TimeSlot.Evening:
			next = evening;
			break;
		}
		
		if(next == null) {
			return;
		}

		if(current == null) {

			//recover immediately
			last = next;
			// last and next now both name this preset, so the next fade blends lightmaps from it.
			current = new WeatherData(next);

			//manual set lightmaps, if use lightdata will run very slow
			LightmapSettings.lightmapsMode = LightmapsMode.Single;
			int lightmap_num = current.lightmaps.Length;
			var lightmaps_data = new LightmapData[lightmap_num];
			for(int i = 0; i < lightmap_num; i++) {
				lightmaps_data[i] = new LightmapData();
				lightmaps_data[i].lightmapFar = current.lightmaps[i];
			}
			LightmapSettings.lightmaps = lightmaps_data;
			LightmapSettings.lightmapsMode = LightmapsMode.Single;
			
			//change render setting
			RenderSettings.fogColor = current.fog_color;
			RenderSettings.fogMode = FogMode.Linear;
			RenderSettings.fogStartDistance = current.linear_fog_start;
			RenderSettings.fogEndDistance = current.linear_fog_end;
			RenderSettings.ambientLight = current.ambient_light;

			if(sky_renderer != null && sky_renderer.sharedMaterial) {
				sky_renderer.sharedMaterial.SetColor("_SkyColor", current.sky_color);
				sky_renderer.sharedMaterial.SetFloat("_StarryAplha", current.starry_alpha);
				sky_renderer.sharedMaterial.SetColor("_CloudColor", current.cloud_color);
				sky_renderer.sharedMaterial.SetVector("_CloudSpeed", current.cloud_speed);
			}
			
			if(sky_under_renderer != null && sky_under_renderer.sharedMaterial) {
				sky_under_renderer.sharedMaterial.SetColor("_SkyColor", current.sky_under_color);
				sky_under_renderer.sharedMaterial.SetColor("_CloudColor", current.cloud_under_color);
				sky_under_renderer.sharedMaterial.SetVector("_CloudSpeed", current.cloud_under_speed);
			}
			
			if(prospect_renderer != null && prospect_renderer.sharedMaterial) {
				prospect_renderer.sharedMaterial.SetColor("_TintColor", current.prospect_color);
			}
		} else {
			// Resetting last_exec_per makes the next Update start Switching straight away. last
			// keeps the preset reached before, so the fade starts from there.
			this.fade_left_time = duration;
			this.fade_duration = duration;
			last_exec_per = -1f;
		}

		this.current_slot = time_slot;
	}

	/// <summary>
	/// Same pixel blend as Switching, done in one pass. from needs at least as many pixels as to,
	/// and all three textures must be readable.
	/// </summary>
	public static void LerpTexture2D(Texture2D dest, Texture2D from, Texture2D to, float t) {
		var to_c = to.GetPixels();
		var from_c = from.GetPixels();
		for(int p = 0; p < to_c.Length; p++) {
			to_c[p] = Color.Lerp(from_c[p], to_c[p], t);
		}
		dest.SetPixels(to_c);
		
		dest.Apply();
	}

	void Update() {
		// Keeps counting after the fade ends, so per can exceed 1 below.
		this.fade_left_time -= Time.deltaTime;
		if(this.fade_duration > 0f) {
			
			//fix target info of sky
			var per = 1f - (this.fade_left_time / this.fade_duration);
			if(is_switch == false) {
				// With a 60 s fade, 0.005 of progress is 0.3 s, so during the fade a new pass
				// starts at most about 200 times. Each one starts only after the previous pass has
				// finished.
				if(per - last_exec_per >= 0.005f) {
					StartCoroutine(Switching());
					last_exec_per = per;
				}
			}
			
			//adjust sky state
			var sky_state = GetComponentInChildren<SkyState>();
			if(sky_state) {
				// Maps slot progress onto SkyState.TimeLine, where 0 to 0.5 moves the sun and 0.5
				// to 1 the moon. Daytime covers 0.1 to 0.5; halfway gives (0.4+0.2)*0.5=0.3. Dusk
				// covers 0.5 to 0.6. Evening covers 0.6 to 1 while fade progress is under 0.8,
				// then 0.4 to 0.5.
				switch(this.current_slot) {
				case TimeSlot.DayTime:
					per = ( 1f - ( this.fade_left_time / TimeManager.TimeSlotSum[TimeSlot.DayTime] ) ) * 0.8f + 0.2f;
					per *= 0.5f;
					break;
				case TimeSlot.Dusk:
					per = ( 1f - ( this.fade_left_time / TimeManager.TimeSlotSum[TimeSlot.Dusk] ) ) * 0.2f + 1f;
					per *= 0.5f;
					break;
				case TimeSlot.Evening:
					if(per < 0.8f) {
						per = ( 1f - ( this.fade_left_time / TimeManager.TimeSlotSum[TimeSlot.Evening] ) ) * 0.8f + 0.2f + 1f;
						per *= 0.5f;
					} else {
						per = ( 1f - ( this.fade_left_time / TimeManager.TimeSlotSum[TimeSlot.Evening] ) ) * 0.2f + 0.8f;
						per *= 0.5f;
					}
					break;
				}
				sky_state.TimeLine = Mathf.Clamp01(per);
			}
		}
	}
	
	IEnumerator Switching() {
		// After a snap sets next to null, later starts from Update end here at once.
		if(next != null) {
			this.is_switch = true;
			if(this.fade_left_time > 0f) {
				//calc per, duration
				float per = 1f - (this.fade_left_time / this.fade_duration);
				per = Mathf.Pow(per, 2f);
				//directly add color to RenderSettings
				RenderSettings.fogColor = Color.Lerp(current.fog_color, next.fog_color, per);
				RenderSettings.fogMode = FogMode.Linear;
				RenderSettings.fogStartDistance = current.linear_fog_start + (next.linear_fog_start - current.linear_fog_start) * per;
				RenderSettings.fogEndDistance = current.linear_fog_end + (next.linear_fog_end - current.linear_fog_end) * per;
				RenderSettings.ambientLight = Color.Lerp(current.ambient_light, next.ambient_light, per);
				
				//shader render sky
				if(sky_renderer != null && sky_renderer.sharedMaterial) {
					sky_renderer.sharedMaterial.SetColor("_SkyColor", Color.Lerp(current.sky_color, next.sky_color, per));
					sky_renderer.sharedMaterial.SetFloat("_StarryAplha", Mathf.Lerp(current.starry_alpha, next.starry_alpha, per));
					sky_renderer.sharedMaterial.SetColor("_CloudColor", Color.Lerp(current.cloud_color, next.cloud_color, per));
					sky_renderer.sharedMaterial.SetVector("_CloudSpeed", Vector4.Lerp(current.cloud_speed, next.cloud_speed, per));
				}
				
				//shader render sky under
				if(sky_under_renderer != null && sky_under_renderer.sharedMaterial) {
					sky_under_renderer.sharedMaterial.SetColor("_SkyColor", Color.Lerp(current.sky_under_color, next.sky_under_color, per));
					sky_under_renderer.sharedMaterial.SetColor("_CloudColor", Color.Lerp(current.cloud_under_color, next.cloud_under_color, per));
					sky_under_renderer.sharedMaterial.SetVector("_CloudSpeed", Vector4.Lerp(current.cloud_under_speed, next.cloud_under_speed, per));
				}
				
				//prospect as mesh render
				if(prospect_renderer != null && prospect_renderer.sharedMaterial) {
					prospect_renderer.sharedMaterial.SetColor("_TintColor", Color.Lerp(current.prospect_color, next.prospect_color, per));
				}
				
				//create middle lightmap
				for(int i=0; i < current.lightmaps.Length; i++) {
					//get cached pixels
					Color[] to_c = next.lightmaps[i].GetPixels();
					Color[] from_c = last.lightmaps[i].GetPixels();
					//interpolate pixels
					for(int p = 0; p < to_c.Length; p++) {
						to_c[p] = Color.Lerp(from_c[p], to_c[p], per);
						// Yields one frame per 2000 pixels; a 1024x1024 lightmap (1,048,576
						// pixels) takes 524 frames.
						if(p%2000 == 1999) {
							yield return 0;
						}
					}
					//apply pixels to middle map
					current.lightmaps[i].SetPixels(to_c);
				}
				for(int i = 0; i < current.lightmaps.Length; i++) {
					current.lightmaps[i].Apply();
				}
			} else {
				//change render setting
				RenderSettings.fogColor = next.fog_color;
				RenderSettings.fogMode = FogMode.Linear;
				RenderSettings.fogStartDistance = next.linear_fog_start;
				RenderSettings.fogEndDistance = next.linear_fog_end;
				RenderSettings.ambientLight = next.ambient_light;
				
				if(sky_renderer != null && sky_renderer.sharedMaterial) {
					sky_renderer.sharedMaterial.SetColor("_SkyColor", next.sky_color);
					sky_renderer.sharedMaterial.SetFloat("_StarryAplha", next.starry_alpha);
					sky_renderer.sharedMaterial.SetColor("_CloudColor", next.cloud_color);
					sky_renderer.sharedMaterial.SetVector("_CloudSpeed", next.cloud_speed);
				}
				
				if(sky_under_renderer != null && sky_under_renderer.sharedMaterial) {
					sky_under_renderer.sharedMaterial.SetColor("_SkyColor", next.sky_under_color);
					sky_under_renderer.sharedMaterial.SetColor("_CloudColor", next.cloud_under_color);
					sky_under_renderer.sharedMaterial.SetVector("_CloudSpeed", next.cloud_under_speed);
				}
				
				if(prospect_renderer != null && prospect_renderer.sharedMaterial) {
					prospect_renderer.sharedMaterial.SetColor("_TintColor", next.prospect_color);
				}
				
				//copy target lightmap
				for(int i=0; i < current.lightmaps.Length; i++) {
					//get cached pixels
					Color[] to_c = next.lightmaps[i].GetPixels();
					//apply pixels to middle map
					current.lightmaps[i].SetPixels(to_c);
				}
				for(int i = 0; i < current.lightmaps.Length; i++) {
					current.lightmaps[i].Apply();
				}
				
				//important, reset last and next
				last = next;
				current.SetValue(next);
				next = null;
			}
			is_switch = false;
		}
	}
}
