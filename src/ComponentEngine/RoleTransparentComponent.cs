/*
 * Fades a unit's renderers between shown and hidden by driving a colour property's alpha on each
 * material, using a four-state machine: settled hidden, settled shown, and a fading state for each
 * direction. Init scans the child renderers and records each material's original shader, the
 * colour property to drive, its colour and its default alpha, and leaves the state as shown. Hide
 * and Emerge set the target alpha and move the state. Updated steps alpha by 1.5 per second while
 * fading and calls ChangeState once every material has reached its target. ChangeState applies the
 * final colours, shaders and renderer enable flags. Particle renderers are only enabled or
 * disabled, never recoloured.
 */
using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;
using System;
namespace ComponentEngine
{
    public class RoleTransparentComponent : DomeComponent, DomeInterface,DomeSceneUpdateEvent
    {
        /// <summary>
        /// The two settled states are public and read through CurrState. Before Init the state is
        /// 0, which matches no case, so Hide, Emerge and Updated have no effect.
        /// </summary>
        public const int STATE_HIDE = 1;
        public const int STATE_EMERGE = 2;
        private const int STATE_HIDING = 3;
        private const int STATE_EMERGING = 4;

        Renderer[] allRenderers = null;
        /// <summary>
        /// Each list holds one array per renderer, with one entry per material of that renderer.
        /// </summary>
        private List<Shader[]> oldShaders;
        private List<Color[]> oldColors;
        private List<bool[]> needChangeShader;
        private List<string[]> colorProperty;
        private List<float[]> defaultColorA;
        private bool[] isParticleRenderer;
        private bool isStop;
        /// <summary>
        /// When set, settling into the hidden state destroys the bound game object.
        /// </summary>
        private bool isDestroyAfterHide = false;
        private int state;
        /// <summary>
        /// When false, renderers named "BlobShadow" are skipped by the hiding steps, although the
        /// emerging steps still enable and recolour them.
        /// </summary>
        private bool isHideBlobShadow;
        /// <summary>
        /// Checked in order, and the first property the material has becomes its fade colour
        /// property.
        /// </summary>
        private static string[] COLOR_PROPERTY = new string[4] { "_Color", "_MainColor", "_Tint Color", "_TintColor" };
        private GameObject gameObject;

        /// <summary>
        /// Target alpha of the current fade, where 0 is fully hidden and 1 fully shown; in a
        /// settled state it is the level that was applied.
        /// </summary>
        private float fValue = 1.0f;


        /// <summary>
        /// Registers on construction, so registration does not wait for Init.
        /// </summary>
        public RoleTransparentComponent()
        {
            DomeComponentMeta.RegistryObject(this);
        }

        public override void Deactivated()
        {
            base.Deactivated();
            DomeComponentMeta.UnRegistryObject(this);
        }

        public bool DestroyAfterHide
        {
            set { isDestroyAfterHide = value; }
        }

        /// <summary>
        /// Hide behaves differently per state. From hidden, a higher value fades up and a lower one
        /// fades down without re-reading colours, whatever isNeedFade says. From hiding, the new
        /// target is taken and, without fading, the hidden state is settled at once. From shown
        /// with fading, it captures current colours, swaps shaders and starts hiding. From
        /// emerging, it reverses from the current alpha.
        /// </summary>
        public void Hide(bool isNeedFade, float value = 0f, bool hideBlobShadow = true)
        {
            isHideBlobShadow = hideBlobShadow;
            switch (state)
            {
                case STATE_HIDE:
                    // For example, a unit hidden at 0.3 given Hide with 0.5 starts emerging toward
                    // 0.5. An equal value only triggers the destroy flag.
                    if(value > fValue)
                    {
                        fValue = value;
                        state = STATE_EMERGING;
                    }
                    else if(value < fValue)
                    {
                        fValue = value;
                        state = STATE_HIDING;
                    }
                    else if(isDestroyAfterHide)
                    {
                        GameObject.Destroy(gameObject);
                    }
                    break;
                case STATE_HIDING:
                    fValue = value;
                    if (isNeedFade)
                    {
                        return;
                    }
                    else
                    {
                        ChangeState(true);
                    }
                    break;
                case STATE_EMERGE:
                    fValue = value;
                    if(isNeedFade)
                    {
                        // Captures each material's current colour as the fade's starting point,
                        // after putting flagged materials on the transparent shader, so the fade
                        // starts from what is on screen.
                        for (int i = 0; i < allRenderers.Length; i++)
                        {
                            if (allRenderers[i] == null)
                                continue;
                            if (isParticleRenderer[i])
                            {
                                continue;
                            }
                            if(!isHideBlobShadow && allRenderers[i].name == "BlobShadow")
                            {
                                continue;
                            }                           
                            for (int j = 0; j < allRenderers[i].materials.Length; j++)
                            {
                                if (needChangeShader[i][j])
                                {
                                    allRenderers[i].materials[j].shader = Shader.Find("TalraLia/Transparent/RimLight");
                                }
                                oldColors[i][j] = allRenderers[i].materials[j].GetColor(colorProperty[i][j]);
                            }
                        }
                        state = STATE_HIDING;
                    }
                    else
                    {
                        ChangeState(true);
                    }
                    break;
                case STATE_EMERGING:
                    fValue = value;
                    if (isNeedFade)
                    {
                        state = STATE_HIDING;
                    }
                    else
                    {
                        ChangeState(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Emerge mirrors Hide. From hidden with fading, it enables renderers, swaps shaders and
        /// fades up from alpha 0. From hiding, it reverses. From shown, it only ever raises the
        /// level. From emerging with fading, it just retargets.
        /// </summary>
        public void Emerge(bool isNeedFade, float value = 1.0f)
        {
            switch (state)
            {
                case STATE_HIDE:
                    fValue = value;
                    if (isNeedFade)
                    {
                        for (int i = 0; i < allRenderers.Length; i++)
                        {
                            if (allRenderers[i] == null)
                                continue;
                            allRenderers[i].enabled = true;
                            if (isParticleRenderer[i])
                            {
                                continue;
                            }
                            for (int j = 0; j < allRenderers[i].materials.Length; j++)
                            {
                                if (needChangeShader[i][j])
                                {
                                    allRenderers[i].materials[j].shader = Shader.Find("TalraLia/Transparent/RimLight");
                                }
                                oldColors[i][j] = allRenderers[i].materials[j].GetColor(colorProperty[i][j]);
                                // Starting at alpha 0 makes the fade rise from invisible whatever
                                // alpha the material showed before.
                                oldColors[i][j].a = 0f;
                            }
                        }
                        state = STATE_EMERGING;
                    }
                    else
                    {
                        ChangeState(false);
                    }
                    break;
                case STATE_HIDING:
                    fValue = value;
                    if (isNeedFade)
                    {
                        state = STATE_EMERGING;
                    }
                    else
                    {
                        ChangeState(false);
                    }
                    break;
                case STATE_EMERGE:
                    // A settled shown unit is never lowered here; an equal or smaller value
                    // returns with nothing changed.
                    if (fValue >= value)
                        return;
                    fValue = value;
                    if (isNeedFade)
                    {
                        for (int i = 0; i < allRenderers.Length; i++)
                        {
                            if (allRenderers[i] == null)
                                continue;
                            allRenderers[i].enabled = true;
                            if (isParticleRenderer[i])
                            {
                                continue;
                            }
                            for (int j = 0; j < allRenderers[i].materials.Length; j++)
                            {
                                oldColors[i][j] = allRenderers[i].materials[j].GetColor(colorProperty[i][j]);
                            }
                        }
                        state = STATE_EMERGING;
                           Debuger.LogError("----------Emerge3");
                    }
                    else
                    {
                        ChangeState(false);
                    }
                    break;
                case STATE_EMERGING:
                    fValue = value;
                    if (isNeedFade)
                    {
                        return;
                    }
                    else
                    {
                        ChangeState(false);
                        Debuger.LogError("----------Emerge4");
                    }
                    break;
            }
        }

        /// <summary>
        /// Re-scans renderers, then reapplies the settled state: Init leaves state as EMERGE, so a
        /// unit hidden before the scan is hidden again.
        /// </summary>
        public void Reset(Transform trans)
        {
            int lastState = state;
            Init(trans);
            if(lastState == STATE_HIDE)
            {
                ChangeState(true);
            }
            else if(state == STATE_EMERGE)
            {
                ChangeState(false);
            }
        }

        public int CurrState { get { return state; } }

        /// <summary>
        /// Settles the machine. For hiding, a target of exactly 0 disables renderers (particles
        /// included) and leaves colours as they are, while any other target sets alpha to fValue on
        /// the transparent shader with renderers left on. For showing, it enables all renderers and
        /// writes alpha as the lower of fValue and the default alpha, using the stored colours.
        /// </summary>
        private void ChangeState(bool isHide)
        {
            if (isHide)
            {
                state = STATE_HIDE;

                if (fValue == 0.0f)
                {
                    foreach (Renderer renderers in allRenderers)
                    {
                        if (renderers != null)
                        {
                            if (!isHideBlobShadow && renderers.name == "BlobShadow")
                            {
                                continue;
                            }
                            renderers.enabled = false;
                        }

                    }
                }
                else
                {
                    for (int i = 0; i < allRenderers.Length; i++)
                    {
                        if (allRenderers[i] == null)
                            continue;
                        if (isParticleRenderer[i])
                        {
                            continue;
                        }
                        if (!isHideBlobShadow && allRenderers[i].name == "BlobShadow")
                        {
                            continue;
                        }
                        for (int j = 0; j < allRenderers[i].materials.Length; j++)
                        {
                            if (needChangeShader[i][j])
                            {
                                allRenderers[i].materials[j].shader = Shader.Find("TalraLia/Transparent/RimLight");
                            }
                            oldColors[i][j] = allRenderers[i].materials[j].GetColor(colorProperty[i][j]);
                            oldColors[i][j].a = fValue;
                            allRenderers[i].materials[j].SetColor(colorProperty[i][j], oldColors[i][j]);
                        }
                    }
                }

                // Destruction follows whichever hiding branch ran, so a partial hide also destroys
                // the object when flagged.
                if (isDestroyAfterHide)
                {
                    GameObject.Destroy(gameObject);
                }
            }
            else
            {
                state = STATE_EMERGE;

                // Original shaders come back only at exactly full visibility; below 1 the
                // transparent shader stays so the partial alpha shows. For example, with default
                // alpha 0.8, a target of 1 writes 0.8 and restores the shader, while a target of
                // 0.5 writes 0.5.
                if (fValue == 1.0f)
                {
                    for (int i = 0; i < allRenderers.Length; i++)
                    {
                        if (allRenderers[i] == null)
                            continue;
                        allRenderers[i].enabled = true;
                        if (isParticleRenderer[i])
                        {
                            continue;
                        }
                        for (int j = 0; j < allRenderers[i].materials.Length; j++)
                        {
                            if (fValue > defaultColorA[i][j])
                            {
                                oldColors[i][j].a = defaultColorA[i][j];
                            }
                            else
                            {
                                oldColors[i][j].a = fValue;
                            }
                            allRenderers[i].materials[j].SetColor(colorProperty[i][j], oldColors[i][j]);
                            if (needChangeShader[i][j])
                            {
                                allRenderers[i].materials[j].shader = oldShaders[i][j];
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < allRenderers.Length; i++)
                    {
                        if (allRenderers[i] == null)
                            continue;
                        allRenderers[i].enabled = true;
                        if (isParticleRenderer[i])
                        {
                            continue;
                        }
                        for (int j = 0; j < allRenderers[i].materials.Length; j++)
                        {
                            if (fValue > defaultColorA[i][j])
                            {
                                oldColors[i][j].a = defaultColorA[i][j];
                            }
                            else
                            {
                                oldColors[i][j].a = fValue;
                            }
                            allRenderers[i].materials[j].SetColor(colorProperty[i][j], oldColors[i][j]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the active child renderers. If there are none, it returns early and leaves the
        /// lists and state untouched. A renderer whose materials array is null gets no entries in
        /// the per-material lists.
        /// </summary>
        public void Init(Transform transform)
        {
            gameObject = transform.gameObject;
            allRenderers = transform.GetComponentsInChildren<Renderer>();
            if (allRenderers == null || allRenderers.Length <= 0)
            {
                return;
            }
            oldShaders = new List<Shader[]>();
            oldColors = new List<Color[]>();
            isParticleRenderer = new bool[allRenderers.Length];
            needChangeShader = new List<bool[]>();
            colorProperty = new List<string[]>();
            defaultColorA = new List<float[]>();
            for (int i = 0; i < allRenderers.Length; i++)
            {
                // Particle renderers are still scanned, but the fade loops skip them.
                if (allRenderers[i] is ParticleSystemRenderer)
                {
                    isParticleRenderer[i] = true;
                }
                Material[] materials = allRenderers[i].materials;
                if(materials == null)
                {
                    Debuger.LogError(allRenderers[i].name);
                    continue;
                }
                oldShaders.Add(new Shader[materials.Length]);
                needChangeShader.Add(new bool[materials.Length]);
                colorProperty.Add(new string[materials.Length]);
                oldColors.Add(new Color[materials.Length]);
                defaultColorA.Add(new float[materials.Length]);
                for (int j = 0; j < materials.Length; j++)
                {
                    // Lower-cased so the name test below ignores case.
                    string shaderName = materials[j].shader.name;
                    shaderName = shaderName.ToLower();
                    oldShaders[i][j] = materials[j].shader;
                    // Shaders already named transparent or alpha are faded directly when they have a
                    // listed colour property; others are swapped to a transparent shader during fades.
                    needChangeShader[i][j] = !shaderName.Contains("transparent") && !shaderName.Contains("alpha");
                    if (!needChangeShader[i][j])
                    {
                        // Records the first listed property found, together with its colour and
                        // that colour's alpha as the ceiling for later fades.
                        for (int k = 0; k < COLOR_PROPERTY.Length; k++)
                        {
                            if (materials[j].HasProperty(COLOR_PROPERTY[k]))
                            {
                                colorProperty[i][j] = COLOR_PROPERTY[k];
                                oldColors[i][j] = materials[j].GetColor(COLOR_PROPERTY[k]);
                                defaultColorA[i][j] = oldColors[i][j].a;
                                break;
                            }
                        }
                    }
                    if (colorProperty[i][j] == null)
                    {
                        // Opaque materials, and any without a listed colour property, use white on
                        // _MainColor with full alpha as their fade colour.
                        needChangeShader[i][j] = true;
                        oldColors[i][j] = Color.white;
                        colorProperty[i][j] = "_MainColor";
                        defaultColorA[i][j] = 1f;
                    }
                }
            }
            state = STATE_EMERGE;
        }

        /// <summary>
        /// While emerging, each material gains 1.5 alpha per second and its colour is written only
        /// while that alpha stays below both its default alpha and fValue. Once no material is
        /// still rising, ChangeState writes the exact final values. While hiding, alpha falls at
        /// the same rate until every material is below fValue. At 60 fps the step is 0.025, so a
        /// full 0 to 1 fade takes about 40 frames. If there are no non-particle materials, the
        /// state settles on the first update.
        /// </summary>
        public void Updated(DomeSceneCore scene)
        {

            bool isOver = true;
            switch (state)
            {
                case STATE_EMERGING:
                     for (int i = 0; i < allRenderers.Length; i++)
                         {
                             if (allRenderers[i] != null && !isParticleRenderer[i])
                             {
                                 for (int j = 0; j < allRenderers[i].materials.Length; j++)
                                 {
                                     oldColors[i][j].a += Time.deltaTime * 1.5f;
                                     if (oldColors[i][j].a < defaultColorA[i][j] && oldColors[i][j].a <= fValue)
                                     {
                                         isOver = false;
                                         allRenderers[i].materials[j].SetColor(colorProperty[i][j], oldColors[i][j]);
                                     }
                                 }
                             }
                         }
                         if (isOver)
                         {
                             ChangeState(false);
                         }
                    
                    break;
                case STATE_HIDING:
                         for (int i = 0; i < allRenderers.Length; i++)
                         {
                             // Keeps the blob shadow untouched during the fade when Hide was told
                             // not to hide it.
                             if (allRenderers[i] != null && !isHideBlobShadow && allRenderers[i].name == "BlobShadow")
                             {
                                 continue;
                             }
                             if (allRenderers[i] != null && !isParticleRenderer[i])
                             {
                                 for (int j = 0; j < allRenderers[i].materials.Length; j++)
                                 {
                                     oldColors[i][j].a -= Time.deltaTime * 1.5f;
                                     if (oldColors[i][j].a >= fValue)
                                     {
                                         isOver = false;
                                         allRenderers[i].materials[j].SetColor(colorProperty[i][j], oldColors[i][j]);
                                     }
                                 }
                             }
                         }
                         if (isOver)
                         {
                             ChangeState(true);
                         }
                    break;
            }
        }
    }
}
