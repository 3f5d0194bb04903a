/*
 * Drives a skill icon's cooldown display through shader materials. SetColdTime starts a cooldown
 * whose mask progress Update raises from 0 to 1 using Time.deltaTime; at the end a short highlight
 * sweep plays, unless ConsumeCold has marked the skill unusable, in which case the mask resets to
 * 0. A second-attack overlay runs its own timer, advanced only while no cooldown is active. Timers
 * move only when Update is called, and Draw paints the icon with the current material plus the
 * overlay.
 */
using UnityEngine;

/// <summary>
/// 技能标记
/// </summary>
public class SkillMark {

    float fColdDuration;
    /// <summary>
    /// Seconds left, clamped at 0: a 2-second cooldown with 1.5 s elapsed reports 0.5, and a
    /// duration of 0 (progress set to 1) reports 0.
    /// </summary>
    public float CDRemain {
        get {
            return Mathf.Max(fColdDuration - fColdDownProgress, 0);
        }
    }

    float fColdDownProgress;
    float fHighLightProgress;

    bool isColdDown;

    bool showSecondAttackTime;
    float fSecAttackDuration;
    float fSecAttackProgress;

    bool isHighLight;

    Material coldMaterial;
    Material secAttackMaterial;
    Material highLightMaterial;

    /// <summary>
    /// The highlight material replaces the cold one only while the sweep plays.
    /// </summary>
    public Material MarkMaterial {
        get {
            if (isHighLight) {
                return highLightMaterial;
            } else {
                return coldMaterial;
            }
        }
    }

    bool consumeCold;

    /// <summary>
    /// True while cooling or while ConsumeCold has marked the skill unusable.
    /// </summary>
    public bool ColdDown {
        get {
            return consumeCold || isColdDown;
        }
    }

    float present;

    /// <summary>
    /// create a mark with the cold time duration
    /// </summary>
    /// <param name="duration">second</param>
    public SkillMark(float duration) {
        // Starts full at progress 1 before SetColdTime applies the starting duration.
        coldMaterial = new Material(Shader.Find("TalraLia/UI Effect/CircleMask"));
        coldMaterial.SetFloat("_Progress",1);

        highLightMaterial = new Material(Shader.Find("TalraLia/UI Effect/HighLight"));

        highLightMaterial.SetFloat("_LightWidth", 0.3f);
        highLightMaterial.SetFloat("_LightPower", 2.5f);
        highLightMaterial.SetFloat("_LightAngel", 0.2f);
        SetColdTime(duration);

    }

    public void SetMarkColor(Color color) {
        if (coldMaterial != null) {
            coldMaterial.SetColor("_Color", color);
        }
    }

    public void Update() {
        if (isColdDown) {
            fColdDownProgress = fColdDownProgress + Time.deltaTime;
            // Example: with a 4 s duration, 1 s of frames gives present 0.25.
            present = fColdDownProgress / fColdDuration;
            coldMaterial.SetFloat("_Progress", present);
            if (present >= 1) {
                isColdDown = false;
                // A skill still marked unusable shows an empty mask instead of the highlight.
                if (consumeCold) {
                    coldMaterial.SetFloat("_Progress", 0);
                } else {
                    //开始播放高光
                    isHighLight = true;
                    fHighLightProgress = 0;
                }
            }
        } else {
            //高光
            if (isHighLight) {
                // The sweep runs five times faster than real time, so it ends after about 0.2 s.
                fHighLightProgress += Time.deltaTime * 5;
                highLightMaterial.SetFloat("_LightPos", fHighLightProgress);
                if (fHighLightProgress >= 1) {
                    isHighLight = false;
                }
            }
            // The overlay timer lives in the else branch, so it pauses while a cooldown runs.
            if (showSecondAttackTime) {
                fSecAttackProgress += Time.deltaTime;
                present = fSecAttackProgress / fSecAttackDuration;
                secAttackMaterial.SetFloat("_Progress", present);
                if (present >= 1) {
                    showSecondAttackTime = false;
                }
            }
        }
    }

    /// <summary>
    /// set on/off the cold ,then handle the clock material
    /// </summary>
    /// <param name="ok"></param>
    public void ConsumeCold(bool ok) {
        // Repeating the current flag returns at once, so the highlight is not restarted.
        if (consumeCold == ok) {
            return;
        }
        consumeCold = ok;
        if (consumeCold) {
            // During a cooldown only the flag changes; Update applies it when the cooldown ends.
            if (!isColdDown) {
                coldMaterial.SetFloat("_Progress", 0);
                //取消冷却--准备中的攻击时间
                if (showSecondAttackTime) {
                    showSecondAttackTime = false;
                }
            }
        } else {
            if (!isColdDown) {
                coldMaterial.SetFloat("_Progress", 1);
                //显示高光
                isHighLight = true;
                fHighLightProgress = 0;
            }
        }
    }

    /// <summary>
    /// A duration of 0 or less hides the overlay; the overlay material is created on the first
    /// positive duration, and Update only touches it while the overlay shows.
    /// </summary>
    public void SetSecAttackTime(float duration) {
        fSecAttackDuration = duration;
        if (fSecAttackDuration > 0) {
            showSecondAttackTime = true;
            fSecAttackProgress = 0;
            if (secAttackMaterial == null) {
                secAttackMaterial = new Material(Shader.Find("TalraLia/UI Effect/CircleMask"));
                secAttackMaterial.SetFloat("_Progress", 1);
                secAttackMaterial.SetFloat("_Mode", 1);
            }
        } else {
            showSecondAttackTime = false;
        }
    }

    /// <summary>
    /// set the cold time
    /// </summary>
    /// <param name="duration"> second</param>
    public void SetColdTime(float duration) {
        fColdDuration = duration;
        // Starting a cooldown cancels any running second-attack overlay.
        if (fColdDuration > 0) {
            isColdDown = true;
            fColdDownProgress = 0;
            coldMaterial.SetFloat("_Progress", fColdDownProgress);
            if (showSecondAttackTime) {
                showSecondAttackTime = false;
            }
        } else {
            //取消进入冷却
            if (isColdDown) {
                isColdDown = false;
                //显示高光
                isHighLight = true;
                fHighLightProgress = 0;
            }
            // Without a cooldown the mask is shown full; stopping a running cooldown also plays
            // the highlight.
            fColdDownProgress = 1;
            coldMaterial.SetFloat("_Progress", fColdDownProgress);
        }
    }

    public void Draw(Rect rect, Texture2D tex, Texture2D sec_attack_tex = null) {
        Graphics.DrawTexture(rect, tex, MarkMaterial);
        // The overlay needs both the running flag and a texture.
        if(showSecondAttackTime && sec_attack_tex){
            Graphics.DrawTexture(rect, sec_attack_tex, secAttackMaterial);
        }
    }

    /// <summary>
    /// -1 while cooling, -2 when not cooling but marked unusable, 0 when usable; cooling takes
    /// precedence.
    /// </summary>
    public int State {
        get {
            if (isColdDown) {
                return -1;
            } else {
                if (consumeCold) {
                    return -2;
                } else {
                    return 0;
                }
            }
        }
    }
}
