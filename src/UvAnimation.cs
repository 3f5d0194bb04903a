/*
 * Unity component that animates a material's _MainTex by setting its texture offset every frame.
 * With more than one tile in either direction it plays a sprite sheet, choosing the tile from the
 * time since Awake minus the delay; with a single tile it scrolls the texture horizontally by
 * offsetSpeed per frame. Awake fixes the tile scale, grid mode and an optional mesh UV rotation,
 * so later changes to those fields have no effect. While delayed or finished, the offset is held
 * at (-1, 0).
 */
using UnityEngine;

public class UvAnimation : MonoBehaviour
{
    /// <summary>
    /// Once stops after one pass and then keeps the offset at (-1, 0); Loop repeats without end.
    /// </summary>
    public enum PlayMode
    {
        Once,
        Loop,
    }

    public enum RotationMode
    {
        ENull,
        E90,
        E180,
        E270,
    }

    public int uvAnimationTileX = 1; //横着排多少帧
    public int uvAnimationTileY = 1;//竖着排多少帧，如果只是横排或些竖排 那就不管
    public float framesPerSecond = 10;
    public float offsetSpeed = 0.03f;//横排X方向移动速度  贴图是竖排需要调整参数
    public RotationMode rotation;
    public PlayMode playMode;
    public float delay;

    Vector2 size = Vector2.zero;
    Vector2 offset = Vector2.zero;
    /// <summary>
    /// Scroll position for single-tile mode, counting down from 1 by offsetSpeed each frame.
    /// </summary>
    float step = 1;
    bool isFinish = false;

    bool isGrid = false;
    Mesh myMesh;
    /// <summary>
    /// Copy of the starting delay: Update counts delay down, but the frame index uses this original
    /// value.
    /// </summary>
    float fDelay;
    float fStartTime;

    void Awake()
    {
        fDelay = delay;
        // Each tile covers 1/tiles of the texture, e.g. 4 by 2 tiles give a scale of (0.25, 0.5).
        size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
        renderer.material.SetTextureScale("_MainTex", size);
        isGrid = (uvAnimationTileX > 1 || uvAnimationTileY > 1);

        MeshFilter meshFilter = GetComponent<MeshFilter>();
        if (meshFilter)
        {
            // meshFilter.mesh gives this object its own mesh instance, so the UV rewrite below
            // affects only this object.
            myMesh = meshFilter.mesh;
        }
        if (myMesh)
        {
            Vector2[] uvs = myMesh.uv;
            // E90 swaps u and v, E180 mirrors both, and E270 swaps and mirrors: uv (0.2, 0.7)
            // becomes (0.7, 0.2), (0.8, 0.3) and (0.3, 0.8) respectively.
            switch (rotation)
            {
                case RotationMode.ENull:
                    break;
                case RotationMode.E90:
                    for (int i = 0; i < uvs.Length; i++)
                    {
                        uvs[i] = new Vector2(uvs[i].y, uvs[i].x);
                    }
                    break;
                case RotationMode.E180:
                    for (int i = 0; i < uvs.Length; i++)
                    {
                        uvs[i] = new Vector2(1f - uvs[i].x, 1f - uvs[i].y);
                    }
                    break;
                case RotationMode.E270:
                    for (int i = 0; i < uvs.Length; i++)
                    {
                        uvs[i] = new Vector2(1f - uvs[i].y, 1f - uvs[i].x);
                    }
                    break;
                default:
                    break;
            }
            myMesh.uv = uvs;
        }
        // With a delay, the texture starts at offset (-1, 0) until Update begins playing.
        if (delay > 0)
        {
            renderer.material.SetTextureOffset("_MainTex", new Vector2(-1f, 0));
        }
        fStartTime = Time.time;
    }
    // Update is called once per frame
    void Update()
    {
        // delay keeps counting down every frame, even after the animation has finished.
        delay -= Time.deltaTime;
        if (delay > 0 || isFinish)
        {
            renderer.material.SetTextureOffset("_MainTex", new Vector2(-1f, 0));
            return;
        }
        if (isGrid)
        {
            // Frame index from the elapsed time, e.g. 0.35 s after the delay at 10 frames per
            // second gives index 3.
            int index = (int)((Time.time - fStartTime - fDelay) * framesPerSecond);
            // Once finishes after index passes tiles-1, so with 4 tiles the last frame shows for
            // all of index 3 and then the texture hides.
            if (playMode == PlayMode.Once && index > (uvAnimationTileX * uvAnimationTileY - 1))
            {
                isFinish = true;
                renderer.material.SetTextureOffset("_MainTex", new Vector2(-1f, 0));
                return;
            }
            // Wraps the index for Loop, e.g. with 4 by 2 tiles index 9 becomes 1.
            index = index % (uvAnimationTileX * uvAnimationTileY);

            // Tiles run left to right from the top row down: with 4 by 2 tiles, index 5 is column
            // 1, row 1, giving offset (0.25, 0).
            int idx_x = index % uvAnimationTileX;
            int idx_y = index / uvAnimationTileX;
            offset = new Vector2(idx_x * size.x, 1.0f - size.y - idx_y * size.y);
        }
        else
        {
            // Single-tile mode: step falls from 1 by offsetSpeed and resets to 1 once it drops
            // below 0, and Once also sets isFinish at that point. At the default 0.03, one pass
            // takes about 34 frames.
            switch (playMode)
            {
                case PlayMode.Once:
                    if (step < 0)
                    {
                        isFinish = true;
                        step = 1;
                    }
                    break;
                case PlayMode.Loop:
                    if (step < 0)
                    {
                        step = 1;
                    }
                    break;
                default:
                    break;
            }
            offset = new Vector2(step, 0);
            step -= offsetSpeed;
        }
        renderer.material.SetTextureOffset("_MainTex", offset);
    }
}
