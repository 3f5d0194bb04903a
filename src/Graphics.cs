/*
 * Static immediate-mode GUI drawing helpers, called from GUI event code, that draw digit-glyph
 * numbers, colour-marked token strings, a progress bar, clipped, rotated, mirrored, flashing and
 * sprite-sheet textures, framed backgrounds, and item and reward icons. Several effects keep state
 * in static fields between calls: DrawProcessingBar stores its last progress sample, and flying
 * icons and strings sit in static lists that AddIconReadyToFly and AddStringReadyToFly fill and
 * that DrawFlyIcon and DrawFlyString advance by Time.deltaTime each call until they remove
 * finished entries. Timed overlays work in a start-then-draw order: SetMissionComplete,
 * SetMissonProgress and StartCameraRotateGuid record Time.time and flags that the matching Draw
 * methods read every frame. FreeFlyIconAndString releases icon textures and drops every fly list.
 * The class also builds meshes: a flat quad, a fan, four walls, an open tube and a ribbon along
 * points.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using System.Collections.Generic;

public class Graphics
{
  /// <summary>
  /// Digit buffer shared by DrawNumber and DrawBattleNumber, filled least significant digit first.
  /// Its ten slots match the ten decimal digits of the largest int, so any value with a magnitude
  /// up to int.MaxValue fits.
  /// </summary>
  private static int[] number = new int[10];
  public const float MinAngel = 10f;
  /// <summary>
  /// Animation rate of the loading sprite in frames per second, recomputed by DrawProcessingBar. It
  /// starts at 0, so the sprite stays on frame 0 until the first speed update.
  /// </summary>
  private static float fLoadingSpiritActionSpeed = 0f;
  /// <summary>
  /// Progress value and Time.time of the last speed sample. DrawProcessingBar compares them with
  /// the current call to measure how fast loading advances.
  /// </summary>
  private static float fLoadingStorePercent = 0f;
  private static float fLoadingStoreTime = 0f;
  /// <summary>
  /// Materials are created once, when the class is first initialised, from shaders looked up by
  /// name. The gray one serves DrawGrayTexture and the unlit one serves DrawUnlitTexture.
  /// </summary>
  private static Material gray_texture_material = new Material(Shader.Find("TalraLia/UI Effect/Gray"));
  private static Material unlit_texture = new Material(Shader.Find("TalraLia/UnlitNoFog"));
  /// <summary>
  /// Shared by both DrawFlashTexture overloads, which overwrite its _TintColor on every call, so
  /// every texture drawn with it in the same frame uses the latest tint.
  /// </summary>
  public static Material flashTextureMaterial = new Material(Shader.Find("TalraLia/UI Effect/Alpha Blended"));
  public static Material addtiveTextureMaterial = new Material(Shader.Find("TalraLia/UI Effect/Add"));
  /// <summary>
  /// Built on the first DrawHighLightTexture call and reused afterwards.
  /// </summary>
  private static Material highlightTextureMaterial = null;
  /// <summary>
  /// Minimum seconds between releasing two queued fly strings. At 0, DrawFlyString releases at most
  /// one queued string per call whenever Time.time has advanced.
  /// </summary>
  private static float fWaitTime = 0.0f;
  /// <summary>
  /// Path of the moving hand: InitMoveData sets the start and end points, and DrawMoveHand moves
  /// movev from startv toward endv.
  /// </summary>
  public static Vector2 startv;
  public static Vector2 endv;
  public static Vector2 movev;
  /// <summary>
  /// The three fly lists stay null until the first Add call creates them, and FreeFlyIconAndString
  /// sets them back to null.
  /// </summary>
  private static List<FlyIcon> lFlyIcons = null;
  private static List<FlyString> lFlyStrings = null;
  private static List<FlyString> lFlyWaitStrings = null;
  /// <summary>
  /// Time.time at which DrawFlyString last moved a string from the wait list to the active list.
  /// </summary>
  private static float fStoreTime = 0f;
  /// <summary>
  /// Time.time marks for the mission-complete animation frame and for the mission progress text.
  /// SetMissionComplete and SetMissonProgress set them.
  /// </summary>
  public static float fMissionCompTimeStore;
  public static float fMissionProgTimeStore;
  public static string strMissionProgress;
  public static float fMissionProgressAlpah;
  /// <summary>
  /// Screen rectangles of the camera rotate and scale guides, and the times at which each guide
  /// starts showing. StartCameraRotateGuid and DrawCameraRotateGuid set them.
  /// </summary>
  public static Rect rectRotateCamera;
  public static float fStoreStartRotateTime;
  public static Rect rectScaleCamera;
  public static float fStoreStartScaleTime;
  /// <summary>
  /// Mission-complete frame index, seconds per frame, and a flag that stays true while the frames
  /// play.
  /// </summary>
  public static int iMissionCompTexIndex = 0;
  public static float fMissionCompTimeSpace = 0.1f;
  public static bool isMissionCompPlaying = false;
  /// <summary>
  /// Seconds the progress text stays fully opaque before it starts to fade.
  /// </summary>
  public static float fMissionProgTimeStay = 1.5f;
  /// <summary>
  /// Guide sequence settings: a flag for each guide, the delay before that guide appears, and how
  /// long it plays.
  /// </summary>
  public static bool isShowRotateGuid = false;
  public static float fDelayShowRotateTime = 1f;
  public static float fRotateStepTime = 3f;
  public static bool isShowScaleGuid = false;
  public static float fDelayShowScaleTime = 1f;
  public static float fScaleStepTime = 3f;

  public static void DrawTipsString(int x, int y, string tips)
  {
  }

  /// <summary>
  /// GUIUtility.ScaleAroundPivot multiplies the current GUI.matrix. The saved matrix is restored
  /// afterwards so the scale does not leak into later draws. A pix of -1 draws the plain texture.
  /// Any other value draws it as a bordered box, with pix as the border size.
  /// </summary>
  public static void DrawScaleTexture(Rect rect, Vector2 scale, Vector2 pivot, Texture2D tex, int pix = -1)
  {
    Matrix4x4 matrix = GUI.matrix;
    GUIUtility.ScaleAroundPivot(scale, pivot);
    if (pix != -1)
    {
      DrawTextureWithPixBorder(rect, tex, pix);
    }
    else
    {
      GUI.DrawTexture(rect, tex);
    }
    GUI.matrix = matrix;
  }

  /// <summary>
  /// The label width is estimated as Utils.GetTextLength(name) times size, and the label is centred
  /// on x. For an estimate of 4 and size 20, the width is 80, so the rect starts at x - 40 and is
  /// 88 wide and 28 high. GUI.depth and GUI.color are set only for the label and restored
  /// afterwards.
  /// </summary>
  public static void DrawBoardcastString(string name, float x, float y, GUIStyle s, int size)
  {
    float textWidth = Utils.GetTextLength(name) * size;
    int depth = GUI.depth;
    GUI.depth = 9000;
    Color color = GUI.color;
    GUI.color = s.normal.textColor;
    GUI.Label(new Rect(x - textWidth / 2f, y, textWidth + 8f, size + 8), name, s);
    GUI.color = color;
    GUI.depth = depth;
  }

  /// <summary>
  /// Draws a shadow copy 2 px right and down, then the real name on top. The regex strips anything
  /// between angle brackets, so the shadow of "&lt;b&gt;Hi&lt;/b&gt;" is the plain "Hi" in the
  /// shadow style. The given colour tints both copies, and the previous depth and colour are
  /// restored.
  /// </summary>
  public static void DrawName(string name, Rect rect, Color c, GUIStyle s1, GUIStyle s2)
  {
    int depth = GUI.depth;
    GUI.depth = 9000;
    Color color = GUI.color;
    GUI.color = c;
    string text = Regex.Replace(name, "<[^>]+>", string.Empty);
    GUI.Label(new Rect(rect.x + 2f, rect.y + 2f, rect.width, rect.height), text, CommonText.str22middleStyles[11]);
    GUI.Label(new Rect(rect.x, rect.y, rect.width, rect.height), name, s2);
    GUI.color = color;
    GUI.depth = depth;
  }

  /// <summary>
  /// Draws value centred on (x, y), with type as a scale factor. Entries 0 to 9 of tex are the
  /// digit glyphs. A null tex array draws nothing.
  /// </summary>
  public static void DrawNumber(int value, float x, float y, float type, Texture2D[] tex)
  {
    if (null == tex)
      return;
    int remaining = Mathf.Abs(value);
    int digitCount = 0;
    int digit = remaining;
    // Splits the number into digits, least significant first. For 305 the buffer becomes {5,0,3}
    // and digitCount ends at 3. Zero and single digits take the else branch, because the loop would
    // stop at once for 0 and store no digit.
    if (remaining >= 10)
    {
      while (remaining != 0)
      {
        digit %= 10;
        remaining /= 10;
        Graphics.number[digitCount] = digit;
        digit = remaining;
        ++digitCount;
      }
    }
    else
    {
      Graphics.number[0] = remaining;
      ++digitCount;
    }
    // Every glyph takes the width of tex[0]. The first glyph starts half the total width left of
    // x. For 305 with 20 px glyphs and scales of 1, digits 3, 0 and 5 land at x - 30, x - 10 and x
    // + 10.
    if (0 <= value)
    {
      float width = tex[0].width * type * Utils.imageScaleX;
      float height = tex[0].height * type * Utils.imageScaleY;
      float drawX = x - digitCount * width / 2f;
      // The loop walks the buffer from its highest index down, so the most significant digit is
      // drawn first, on the left.
      for (int digitIndex = digitCount - 1; 0 <= digitIndex; drawX += width)
      {
        GUI.DrawTexture(new Rect(drawX, y - height / 2f, width, height), tex[Graphics.number[digitIndex]]);
        --digitIndex;
      }
    }
    else
    {
      // A negative value selects the single glyph tex[9 + |value|]. For example, -1 draws tex[10],
      // so tex must be long enough for the most negative value passed.
      float width = tex[9 + Mathf.Abs(value)].width * Utils.imageScaleX * type;
      float height = tex[9 + Mathf.Abs(value)].height * Utils.imageScaleY * type;
      // digitCount is 1 here, because a negative value is below 10 in magnitude only when it is a glyph
      // index. The glyph is therefore centred on x using its own width.
      float drawX = x - digitCount * width / 2f;
      GUI.DrawTexture(new Rect(drawX, y - height / 2f, width, height), tex[9 + Mathf.Abs(value)]);
    }
  }

  /// <summary>
  /// Digits are right-aligned so that the last one ends at x, and y is the top edge, not the
  /// centre. For 42 with width 10 and size 1.5, each glyph is 15 px wide, so '4' is drawn at x - 30
  /// and '2' at x - 15. Negative values fill the buffer and then return without drawing.
  /// </summary>
  public static void DrawBattleNumber(int value, float size, float x, float y, float width, float height, Texture2D[] tex)
  {
    if (null == tex)
      return;
    int remaining = Mathf.Abs(value);
    int digitCount = 0;
    int digit = remaining;
    if (remaining >= 10)
    {
      while (remaining != 0)
      {
        digit %= 10;
        remaining /= 10;
        Graphics.number[digitCount] = digit;
        digit = remaining;
        ++digitCount;
      }
    }
    else
    {
      Graphics.number[0] = remaining;
      ++digitCount;
    }
    if (0 > value)
      return;
    float digitWidth = width * size;
    float digitHeight = height * size;
    float drawX = x - digitCount * digitWidth;
    for (int digitIndex = digitCount - 1; 0 <= digitIndex; drawX += digitWidth)
    {
      GUI.DrawTexture(new Rect(drawX, y, digitWidth, digitHeight), tex[Graphics.number[digitIndex]]);
      --digitIndex;
    }
  }

  public static void DrawStrings(int x, int y, int width, int height, string[] content, GUIStyle style)
  {
    // Uses 22 px as the token advance and line step.
    Graphics.DrawStrings(x, y, width, height, 22, content, style);
  }

  /// <summary>
  /// content is a sequence of tokens, usually single characters. The markers "@", "#", "$" and "%"
  /// are not drawn and do not advance. Each one sets its colour and flips isColorOn, so a pair of
  /// markers encloses coloured text. For {"a","@","b","c","@","d"}, "a" is white, "b" and "c" are
  /// red, and "d" is white again. The passed style's textColor is changed in place and left white
  /// at the end.
  /// </summary>
  public static void DrawStrings(int x, int y, int width, int height, int size, string[] content, GUIStyle style)
  {
    bool isMarker = false;
    bool isColorOn = false;
    int drawX = x;
    int drawY = y;
    int advance = size;
    if (null != content)
    {
      for (int index = 0; index < content.Length; ++index)
      {
        if (content[index] == "@")
        {
          style.normal.textColor = Color.red;
          isMarker = true;
          isColorOn = !isColorOn;
        }
        else if (content[index] == "#")
        {
          style.normal.textColor = Color.green;
          isMarker = true;
          isColorOn = !isColorOn;
        }
        else if (content[index] == "$")
        {
          style.normal.textColor = Color.magenta;
          isMarker = true;
          isColorOn = !isColorOn;
        }
        else if (content[index] == "%")
        {
          style.normal.textColor = Color.yellow;
          isMarker = true;
          isColorOn = !isColorOn;
        }
        else
        {
          isMarker = false;
          if (!isColorOn)
            style.normal.textColor = Color.white;
        }
        if (!isMarker)
        {
          // Every drawn token advances by size and wraps once the next position passes x + width -
          // size. With x = 0, width 100 and size 22, tokens land at 0, 22, 44 and 66, and the
          // fifth starts a new row size + 2 px lower.
          GUI.Label(new Rect(drawX, drawY, width, height), content[index], style);
          drawX += advance;
          if (drawX > x + width - advance)
          {
            drawX = x;
            drawY += advance + 2;
          }
        }
      }
      style.normal.textColor = Color.white;
    }
  }

  /// <summary>
  /// Same token walk as DrawStrings, but with eight markers. Markers "@" to "*" select
  /// CommonText.textColors[1] to [7], and "~" selects black. Plain text outside a marker pair uses
  /// textColors[0], and the style is reset to that colour at the end.
  /// </summary>
  public static void DrawStrings2(int x, int y, int width, int height, int size, string[] content, GUIStyle style)
  {
    bool isMarker = false;
    bool isColorOn = false;
    int drawX = x;
    int drawY = y;
    int advance = size;
    if (null != content)
    {
      for (int index = 0; index < content.Length; ++index)
      {
        if (content[index] == "@")
        {
          style.normal.textColor = CommonText.textColors[1];
          isMarker = true;
          isColorOn = !isColorOn;
        }
        else if (content[index] == "#")
        {
          style.normal.textColor = CommonText.textColors[2];
          isMarker = true;
          isColorOn = !isColorOn;
        }
        else if (content[index] == "$")
        {
          style.normal.textColor = CommonText.textColors[3];
          isMarker = true;
          isColorOn = !isColorOn;
        }
        else if (content[index] == "%")
        {
          style.normal.textColor = CommonText.textColors[4];
          isMarker = true;
          isColorOn = !isColorOn;
        }
        else if (content[index] == "^")
        {
          style.normal.textColor = CommonText.textColors[5];
          isMarker = true;
          isColorOn = !isColorOn;
        }
        else if (content[index] == "&")
        {
          style.normal.textColor = CommonText.textColors[6];
          isMarker = true;
          isColorOn = !isColorOn;
        }
        else if (content[index] == "*")
        {
          style.normal.textColor = CommonText.textColors[7];
          isMarker = true;
          isColorOn = !isColorOn;
        }
        else if (content[index] == "~")
        {
          style.normal.textColor = Color.black;
          isMarker = true;
          isColorOn = !isColorOn;
        }
        else
        {
          isMarker = false;
          if (!isColorOn)
            style.normal.textColor = CommonText.textColors[0];
        }
        if (!isMarker)
        {
          GUI.Label(new Rect(drawX, drawY, width, height), content[index], style);
          drawX += advance;
          if (drawX > x + width - advance)
          {
            drawX = x;
            drawY += advance + 2;
          }
        }
      }
      style.normal.textColor = CommonText.textColors[0];
    }
  }

  /// <summary>
  /// now_value is clamped to max_value. The bar is drawn at full width inside a group whose width
  /// is the filled fraction, so it is cropped rather than squashed. With a 400 px bar, now 25 and
  /// max 100, the group is 100 px wide. The sprite rides the fill edge and cycles a 1 by 3 sprite
  /// sheet.
  /// </summary>
  public static void DrawProcessingBar(Rect rectBG, Rect rectBar, Rect rectSpirit, float now_value, float max_value = 100f)
  {
    if ((double) now_value > (double) max_value)
      now_value = max_value;
    GUI.DrawTexture(new Rect(rectBG.x, rectBG.y, rectBG.width, rectBG.height), Resource.loadingBg);
    GUI.BeginGroup(new Rect(rectBar.x, rectBar.y, rectBar.width * (now_value / max_value), rectBar.height));
    GUI.DrawTexture(new Rect(0.0f, 0.0f, rectBar.width, rectBar.height), Resource.loadingBar);
    GUI.EndGroup();
    // The speed sample: each time progress grows by at least 1 since the last sample, the rate is
    // 0.1 / elapsed seconds × 4.5, clamped to 4.5..8. A 1-unit step taking 0.05 s gives 9, clamped
    // to 8. A step taking 0.2 s gives 2.25, raised to 4.5.
    float num1 = 10f;
    float minSpeed = 4.5f;
    float maxSpeed = 8f;
    float num4 = num1 / 100f;
    // Values at or below 1 only re-seed the sample. A new load that starts near 0 therefore
    // measures from its own start and not from the previous load.
    if ((double) now_value <= 1.0)
    {
      Graphics.fLoadingStorePercent = now_value;
      Graphics.fLoadingStoreTime = Time.time;
    }
    else if ((double) now_value - (double) Graphics.fLoadingStorePercent >= 1.0)
    {
      Graphics.fLoadingSpiritActionSpeed = num4 / (Time.time - Graphics.fLoadingStoreTime) * minSpeed;
      Graphics.fLoadingStorePercent = now_value;
      Graphics.fLoadingStoreTime = Time.time;
      if ((double) Graphics.fLoadingSpiritActionSpeed > (double) maxSpeed)
        Graphics.fLoadingSpiritActionSpeed = maxSpeed;
      if ((double) Graphics.fLoadingSpiritActionSpeed < (double) minSpeed)
        Graphics.fLoadingSpiritActionSpeed = minSpeed;
    }
    Graphics.DrawFrameTexture(new Rect(rectSpirit.x + now_value / max_value * rectBar.width, rectSpirit.y, rectSpirit.width, rectSpirit.height), Resource.loadingSign, 1, 3, (int) ((double) Time.time * (double) Graphics.fLoadingSpiritActionSpeed));
  }

  /// <summary>
  /// Draws one line between the two points with the GL immediate API. The int channels become Color
  /// components directly, where 1 is full intensity.
  /// </summary>
  public static void DrawLine(Vector3 p1, Vector3 p2, int r, int g, int b)
  {
    GL.PushMatrix();
    GL.Begin(1);
    GL.Color(new Color(r, g, b, 1f));
    GL.Vertex3(p1.x, p1.y, p1.z);
    GL.Vertex3(p2.x, p2.y, p2.z);
    GL.End();
    GL.PopMatrix();
  }

  /// <summary>
  /// Draws a 50 px frame by clipping parts of tex with groups. The edges are drawn in 50 px
  /// steps, so any remainder of width or height beyond a multiple of 50 is not covered by the edge
  /// loops.
  /// </summary>
  public static void DrawNineGird(int x, int y, int width, int height, Texture2D tex)
  {
    // Edge cell counts use integer division. A 170 px wide frame gets 3 cells along the top and
    // bottom edges, and the four corner cells are drawn after the loops.
    int tileSize = 50;
    int xTileCount = width / tileSize;
    int yTileCount = height / tileSize;
    for (int index = 0; index < xTileCount; ++index)
    {
      GUI.BeginGroup(new Rect(x + index * tileSize, y, tileSize, tileSize));
      GUI.DrawTexture(new Rect(-tileSize, 0.0f, tileSize, tileSize), tex);
      GUI.EndGroup();
      GUI.BeginGroup(new Rect(x + index * tileSize, y + height - tileSize, tileSize, tileSize));
      GUI.DrawTexture(new Rect(-tileSize, -(tileSize + tileSize), tileSize, tileSize), tex);
      GUI.EndGroup();
    }
    for (int index = 0; index < yTileCount; ++index)
    {
      GUI.BeginGroup(new Rect(x, y + index * tileSize, tileSize, tileSize));
      GUI.DrawTexture(new Rect(0.0f, -tileSize, tileSize, tileSize), tex);
      GUI.EndGroup();
      GUI.BeginGroup(new Rect(x + width - tileSize, y + index * tileSize, tileSize, tileSize));
      GUI.DrawTexture(new Rect(-(tileSize + tileSize), -tileSize, tileSize, tileSize), tex);
      GUI.EndGroup();
    }
    GUI.BeginGroup(new Rect(x, y, tileSize, tileSize));
    GUI.DrawTexture(new Rect(0.0f, 0.0f, tileSize, tileSize), tex);
    GUI.EndGroup();
    GUI.BeginGroup(new Rect(x + width - tileSize, y, tileSize, tileSize));
    GUI.DrawTexture(new Rect(-(tex.width - tileSize), 0.0f, tileSize, tileSize), tex);
    GUI.EndGroup();
    GUI.BeginGroup(new Rect(x, y + height - tileSize, tileSize, tileSize));
    GUI.DrawTexture(new Rect(0.0f, -(tex.height - tileSize), tileSize, tileSize), tex);
    GUI.EndGroup();
    GUI.BeginGroup(new Rect(x + width - tileSize, y + height - tileSize, tileSize, tileSize));
    GUI.DrawTexture(new Rect(-(tex.width - tileSize), -(tex.height - tileSize), tileSize, tileSize), tex);
    GUI.EndGroup();
  }

  /// <summary>
  /// Both sides are scaled by Utils.scaleY to keep the aspect ratio. If either coordinate is -1,
  /// the image is centred on the screen. Otherwise (x, y) is its top-left corner. The rotation
  /// advances 200 degrees per second of Time.time about the image centre.
  /// </summary>
  public static void DrawRotateAni(float x, float y, Texture2D tex)
  {
    int drawWidth = (int) ((double) tex.width * (double) Utils.scaleY);
    int drawHeight = (int) ((double) tex.height * (double) Utils.scaleY);
    int halfWidth = drawWidth / 2;
    int halfHeight = drawHeight / 2;
    float centerX;
    float centerY;
    if ((double) x == -1.0 || (double) y == -1.0)
    {
      centerX = (float) ((Screen.width - drawWidth) / 2 + halfWidth);
      centerY = (float) ((Screen.height - drawHeight) / 2 + halfHeight);
    }
    else
    {
      centerX = x + halfWidth;
      centerY = y + halfHeight;
    }
    Graphics.DrawRotateTexture(new Rect(centerX - halfWidth, centerY - halfHeight, drawWidth, drawHeight), 200f * Time.time, tex);
  }

  public static void DrawMirrorImage(Rect r, int type, Texture2D tex)
  {
    Graphics.DrawMirrorImage(r.x, r.y, r.width, r.height, type, tex);
  }

  /// <summary>
  /// A negative width or height makes GUI.DrawTexture flip the image, so the rect starts at the far
  /// edge. Type 1 mirrors left to right, and any other type mirrors top to bottom.
  /// </summary>
  public static void DrawMirrorImage(float x, float y, float w, float h, int type, Texture2D tex)
  {
    if (1 == type)
      GUI.DrawTexture(new Rect(x + w, y, -w, h), tex);
    else
      GUI.DrawTexture(new Rect(x, y + h, w, -h), tex);
  }

  /// <summary>
  /// Both coordinates of each point are multiplied by Utils.scaleX, including the y values. movev
  /// restarts at startv.
  /// </summary>
  public static void InitMoveData(float x, float y, float x2, float y2)
  {
    Graphics.startv = new Vector2(x * Utils.scaleX, y * Utils.scaleX);
    Graphics.endv = new Vector2(x2 * Utils.scaleX, y2 * Utils.scaleX);
    Graphics.movev = new Vector2(Graphics.startv.x, Graphics.startv.y);
  }

  /// <summary>
  /// Moves the hand toward endv at 200 × scaleX px per second, with its size relative to a 1280 by
  /// 720 layout. Once within 4 px of the end, it jumps back to startv after this frame's draw, so
  /// the motion loops for as long as the method is called each frame.
  /// </summary>
  public static void DrawMoveHand(Texture2D tex)
  {
    float baseScaleX = Screen.width / 1280f;
    float baseScaleY = Screen.height / 720f;
    float width = tex.width * baseScaleX;
    float height = tex.height * baseScaleY;
    Vector2 toEnd = Graphics.endv - Graphics.movev;
    Vector2 normalized = toEnd.normalized;
    Vector2 step = normalized * 200f * Utils.scaleX * Time.deltaTime;
    Graphics.movev += step;
    GUI.DrawTexture(new Rect(Graphics.movev.x, Graphics.movev.y, width, height), tex);
    if ((double) Vector2.Distance(Graphics.movev, Graphics.endv) >= 4.0)
      return;
    Graphics.movev.x = Graphics.startv.x;
    Graphics.movev.y = Graphics.startv.y;
  }

  /// <summary>
  /// Draws only during Repaint. picPosition is the image rect relative to screenRect. The drawn
  /// area is the overlap of the two, and sourceRect picks the matching part of the texture in UV
  /// space, whose y axis starts at the bottom. With screenRect (0,0,100,100) and picPosition
  /// (50,0,100,100), the overlap is x 50..100 and the source is (0,0,0.5,1), the left half of the
  /// texture.
  /// </summary>
  public static void DrawTexture(Rect screenRect, Texture texture, Rect picPosition, Material mat)
  {
    if (Event.current.type != EventType.Repaint)
      return;
    Rect r = new Rect(screenRect.x + picPosition.x, screenRect.y + picPosition.y, picPosition.width, picPosition.height);
    float clipX = Mathf.Max(screenRect.x, r.x);
    float clipY = Mathf.Max(screenRect.y, r.y);
    screenRect.width = Mathf.Min(screenRect.xMax, r.xMax) - clipX;
    screenRect.height = Mathf.Min(screenRect.yMax, r.yMax) - clipY;
    screenRect.x = clipX;
    screenRect.y = clipY;
    // No overlap means nothing is drawn. This also covers an image placed entirely outside
    // screenRect.
    if ((double) screenRect.width <= 0.0 || (double) screenRect.height <= 0.0)
      return;
    Rect sourceRect = new Rect((screenRect.xMin - r.xMin) / picPosition.width, (r.yMax - screenRect.yMax) / picPosition.height, screenRect.width / picPosition.width, screenRect.height / picPosition.height);
    UnityEngine.Graphics.DrawTexture(screenRect, texture, sourceRect, 0, 0, 0, 0, mat);
  }

  public static void DrawGrayTexture(Rect rect, Texture texture)
  {
    if (texture == null)
      return;
    // A picPosition equal to the rect size makes the clip cover the whole texture, so this is a
    // full-rect draw with the gray material.
    Graphics.DrawTexture(rect, texture, new Rect(0.0f, 0.0f, rect.width, rect.height), Graphics.gray_texture_material);
  }

  public static void DrawTexture(Rect screenRect, Texture texture, Material mat)
  {
    Graphics.DrawTexture(screenRect, texture, new Rect(0.0f, 0.0f, screenRect.width, screenRect.height), mat);
  }

  public static void DrawTexture(Rect screenRect, Texture texture, Rect picPosition)
  {
    Graphics.DrawTexture(screenRect, texture, picPosition, null);
  }

  /// <summary>
  /// The rotation is built from identity around the rect centre and then multiplied on the right of
  /// the saved matrix. It therefore turns about the centre in untransformed GUI coordinates before
  /// any existing GUI scaling applies. The saved matrix is restored afterwards.
  /// </summary>
  public static void DrawRotateTexture(Rect screenRect, float angle, Texture texture)
  {
    if (Event.current.type != EventType.Repaint)
      return;
    Matrix4x4 matrix = GUI.matrix;
    GUI.matrix = Matrix4x4.identity;
    GUIUtility.RotateAroundPivot(angle, screenRect.center);
    GUI.matrix = matrix * GUI.matrix;
    GUI.DrawTexture(screenRect, texture);
    GUI.matrix = matrix;
  }

  /// <summary>
  /// Scales around the rect centre. A 100 by 50 rect with scale (2,2) becomes 200 by 100, shifted
  /// 50 px left and 25 px up.
  /// </summary>
  public static void DrawScaleTexture(Rect screenRect, Vector2 scale, Texture texture)
  {
    float scaledWidth = screenRect.width * scale.x;
    float scaledHeight = screenRect.height * scale.y;
    screenRect.x -= (scaledWidth - screenRect.width) * 0.5f;
    screenRect.y -= (scaledHeight - screenRect.height) * 0.5f;
    screenRect.width = scaledWidth;
    screenRect.height = scaledHeight;
    GUI.DrawTexture(screenRect, texture);
  }

  /// <summary>
  /// Picks frame % (row × col) from a row × col sprite sheet. u is index % col cells across, and v
  /// counts rows from the top down because UV y starts at the bottom. For a 2 by 2 sheet and frame
  /// 5, the index is 1, u = 0.5 and v = 0.5, the top-right cell. With row 1, v is always 0.
  /// </summary>
  public static void DrawFrameTexture(Rect screenRect, Texture texture, int row, int col, int frame, Material mat = null)
  {
    if (texture == null || Event.current.type != EventType.Repaint)
      return;
    int num = row * col;
    int index = frame % num;
    float height = 1f / row;
    float width = 1f / col;
    Rect r = new Rect(width * (index % col), row > 1 ? height * (float) (row - index / row - 1) : 0.0f, width, height);
    UnityEngine.Graphics.DrawTexture(screenRect, texture, r, 0, 0, 0, 0, mat);
  }

  public static void DrawShockTexture(Rect screenRect, Texture texture, float interval = 1.5f, float range = 10f)
  {
    if (texture == null || Event.current.type != EventType.Repaint)
      return;
    // (int)(sin + 0.5) is 1 only when the sine is at least 0.5. The sum with 1, halved, keeps that
    // as 1 and turns every other case into 0. The texture shakes for one third of each
    // interval-second cycle, for example 0.5 s of every 1.5 s. With interval ≤ 0, it always
    // shakes.
    int num = 1;
    if ((double) interval > 0.0)
      num = ((int) ((double) Mathf.Sin(Time.time / interval * ((float) Math.PI * 2f)) + 0.5) + 1) / 2;
    // While shaking, the angle swings as sin(60 × Time.time) times range degrees around the rect
    // centre.
    if (0 != num)
      Graphics.DrawRotateTexture(screenRect, Mathf.Sin(Time.time * 60f) * range, texture);
    else
      GUI.DrawTexture(screenRect, texture);
  }

  public static void DrawUnlitTexture(Rect screenRect, Texture texture)
  {
    UnityEngine.Graphics.DrawTexture(screenRect, texture, Graphics.unlit_texture);
  }

  /// <summary>
  /// Uses the shared CommonStyle.borderStyle as a nine-slice box, overwriting its background and
  /// border on every call. The border shrinks with the smaller screen scale when either scale is
  /// below 1. For example, iPix 10 with scales 0.8 and 0.6 gives 6. If two borders do not fit the
  /// rect's width or height, the border becomes 0 and the texture stretches.
  /// </summary>
  public static void DrawTextureWithPixBorder(Rect rect, Texture2D tex, int iPix = 10)
  {
    CommonStyle.borderStyle.normal.background = tex;
    int border;
    if ((double) Utils.scaleX >= 1.0 && (double) Utils.scaleY >= 1.0)
    {
      border = iPix;
    }
    else
    {
      float minScale = (double) Utils.scaleX <= (double) Utils.scaleY ? Utils.scaleX : Utils.scaleY;
      border = (int) ((double) iPix * (double) minScale);
    }
    if ((double) border * 2.0 > (double) rect.width || (double) border * 2.0 > (double) rect.height)
      border = 0;
    CommonStyle.borderStyle.border = new RectOffset(border, border, border, border);
    GUI.Label(rect, string.Empty, CommonStyle.borderStyle);
  }

  /// <summary>
  /// Type 0 fills the screen with background 0. Type 1 draws four strips of texture 5 around a
  /// window from 18..282 × 62..462 layout units and leaves that window uncovered. Type 2 fills the
  /// screen with texture 5, and any other type draws nothing.
  /// </summary>
  public static void DrawUIGB(int type)
  {
    if (type == 0)
    {
      GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), Resource.uibgTexture[0]);
    }
    else if (type == 1)
    {
      GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, 62f * Utils.scaleY), Resource.uibgTexture[5]);
      GUI.DrawTexture(new Rect(0.0f, 462f * Utils.scaleY, Screen.width, Screen.height - 462f * Utils.scaleY), Resource.uibgTexture[5]);
      GUI.DrawTexture(new Rect(0.0f, 0.0f, 18f * Utils.scaleX, Screen.height), Resource.uibgTexture[5]);
      GUI.DrawTexture(new Rect(282f * Utils.scaleX, 0.0f, Screen.width - 282f * Utils.scaleX, Screen.height), Resource.uibgTexture[5]);
    }
    else
    {
      if (type != 2)
        return;
      GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), Resource.uibgTexture[5]);
    }
  }

  /// <summary>
  /// Corner pieces 1 to 4 are sized against a 1280 by 720 layout. Type 0 draws all four corners,
  /// type 1 only the top-right (2) and bottom-left (3), and other types none.
  /// </summary>
  public static void DrawUIGBElement(int type)
  {
    float baseScaleX = Screen.width / 1280f;
    float baseScaleY = Screen.height / 720f;
    if (type == 0)
    {
      float width = Resource.uibgTexture[1].width * baseScaleX;
      float height = Resource.uibgTexture[1].height * baseScaleY;
      GUI.DrawTexture(new Rect(0.0f, 0.0f, width, height), Resource.uibgTexture[1]);
    }
    if (type == 0 || type == 1)
    {
      float width = Resource.uibgTexture[2].width * baseScaleX;
      float height = Resource.uibgTexture[2].height * baseScaleY;
      float x = Screen.width - width;
      GUI.DrawTexture(new Rect(x, 0.0f, width, height), Resource.uibgTexture[2]);
    }
    if (type == 0 || type == 1)
    {
      float width = Resource.uibgTexture[3].width * baseScaleX;
      float height = Resource.uibgTexture[3].height * baseScaleY;
      float y = Screen.height - height;
      GUI.DrawTexture(new Rect(0.0f, y, width, height), Resource.uibgTexture[3]);
    }
    if (type != 0)
      return;
    float cornerWidth = Resource.uibgTexture[4].width * baseScaleX;
    float cornerHeight = Resource.uibgTexture[4].height * baseScaleY;
    float cornerX = Screen.width - cornerWidth;
    float cornerY = Screen.height - cornerHeight;
    GUI.DrawTexture(new Rect(cornerX, cornerY, cornerWidth, cornerHeight), Resource.uibgTexture[4]);
  }

  /// <summary>
  /// Same corner logic as the screen version, but relative to a width by height area at the origin.
  /// On a 4:3 screen it first draws edge strips 6 to 9 at their native texture thickness.
  /// </summary>
  public static void DrawUIGBElement(int type, int width, int height)
  {
    float baseScaleX = width / 1280f;
    float baseScaleY = height / 720f;
    if (GUIManager.is43Screen)
    {
      GUI.DrawTexture(new Rect(0.0f, 0.0f, width, Resource.uibgTexture[6].height), Resource.uibgTexture[6]);
      GUI.DrawTexture(new Rect(0.0f, (float) height - (float) Resource.uibgTexture[9].height, width, Resource.uibgTexture[9].height), Resource.uibgTexture[9]);
      GUI.DrawTexture(new Rect(0.0f, 0.0f, Resource.uibgTexture[7].width, height), Resource.uibgTexture[7]);
      GUI.DrawTexture(new Rect((float) width - (float) Resource.uibgTexture[8].width, 0.0f, Resource.uibgTexture[8].width, height), Resource.uibgTexture[8]);
    }
    if (type == 0)
    {
      float pieceWidth = Resource.uibgTexture[1].width * baseScaleX;
      float pieceHeight = Resource.uibgTexture[1].height * baseScaleY;
      GUI.DrawTexture(new Rect(0.0f, 0.0f, pieceWidth, pieceHeight), Resource.uibgTexture[1]);
    }
    if (type == 0 || type == 1)
    {
      float pieceWidth = Resource.uibgTexture[2].width * baseScaleX;
      float pieceHeight = Resource.uibgTexture[2].height * baseScaleY;
      float x = width - pieceWidth;
      GUI.DrawTexture(new Rect(x, 0.0f, pieceWidth, pieceHeight), Resource.uibgTexture[2]);
    }
    if (type == 0 || type == 1)
    {
      float pieceWidth = Resource.uibgTexture[3].width * baseScaleX;
      float pieceHeight = Resource.uibgTexture[3].height * baseScaleY;
      float y = height - pieceHeight;
      GUI.DrawTexture(new Rect(0.0f, y, pieceWidth, pieceHeight), Resource.uibgTexture[3]);
    }
    if (type != 0)
      return;
    float cornerWidth = Resource.uibgTexture[4].width * baseScaleX;
    float cornerHeight = Resource.uibgTexture[4].height * baseScaleY;
    float cornerX = width - cornerWidth;
    float cornerY = height - cornerHeight;
    GUI.DrawTexture(new Rect(cornerX, cornerY, cornerWidth, cornerHeight), Resource.uibgTexture[4]);
  }

  /// <summary>
  /// w1 and h1 size the top pieces, and w2 and h2 the bottom pieces, all in layout units scaled
  /// here. A w or h of 0 means the screen size. Piece 2 is drawn for every type. Type 0 adds 1, 3
  /// and 4, type 1 adds 3, and type 2 adds 1. The bottom pieces' y is areaHeight - h2 and is not
  /// offset by y.
  /// </summary>
  public static void DrawUIGBElement(float x, float y, float w, float h, float w1, float h1, float w2, float h2, int type)
  {
    w1 *= Utils.scaleX;
    h1 *= Utils.scaleY;
    w2 *= Utils.scaleX;
    h2 *= Utils.scaleY;
    float areaWidth = (double) w != 0.0 ? w : Screen.width;
    float areaHeight = (double) h != 0.0 ? h : Screen.height;
    if (type == 0 || type == 2)
      GUI.DrawTexture(new Rect(x, y, w1, h1), Resource.uibgTexture[1]);
    float topRightOffsetX = areaWidth - w1;
    GUI.DrawTexture(new Rect(x + topRightOffsetX, y, w1, h1), Resource.uibgTexture[2]);
    if (type == 0 || type == 1)
    {
      float bottomLeftY = areaHeight - h2;
      GUI.DrawTexture(new Rect(x, bottomLeftY, w2, h2), Resource.uibgTexture[3]);
    }
    if (type != 0)
      return;
    float bottomRightOffsetX = areaWidth - w2;
    float bottomRightY = areaHeight - h2;
    GUI.DrawTexture(new Rect(x + bottomRightOffsetX, bottomRightY, w2, h2), Resource.uibgTexture[4]);
  }

  public static void DrawHighLightTexture(Rect rect, Texture texture)
  {
    if (texture == null || Event.current.type != EventType.Repaint)
      return;
    // Sets the fixed light parameters once, when the material is created. Only _LightPos changes
    // per call.
    if (Graphics.highlightTextureMaterial == null)
    {
      Graphics.highlightTextureMaterial = new Material(Shader.Find("TalraLia/UI Effect/HighLight"));
      Graphics.highlightTextureMaterial.SetFloat("_LightWidth", 0.1f);
      Graphics.highlightTextureMaterial.SetFloat("_LightPower", 1.5f);
      Graphics.highlightTextureMaterial.SetFloat("_LightAngel", 0.2f);
    }
    // The light position grows by 0.4 per second of Time.time.
    Graphics.highlightTextureMaterial.SetFloat("_LightPos", Time.time * 0.4f);
    UnityEngine.Graphics.DrawTexture(rect, texture, Graphics.highlightTextureMaterial);
  }

  public static void DrawFlashTexture(Rect rect, Texture texture, float speed = 3f)
  {
    if (texture == null || Event.current.type != EventType.Repaint)
      return;
    // Alpha swings between 0.6 and 1.4 with a period of 2π / speed seconds, about 2.1 s at the
    // default 3.
    float a = 0.6f + (Mathf.Sin(Time.time * speed) + 1f) * 0.4f;
    Graphics.flashTextureMaterial.SetColor("_TintColor", new Color(1f, 1f, 1f, a));
    UnityEngine.Graphics.DrawTexture(rect, texture, Graphics.flashTextureMaterial);
  }

  public static void DrawFlashLable(Rect rect, string strContent, GUIStyle style)
  {
    if (Event.current.type != EventType.Repaint)
      return;
    Color color = GUI.color;
    // Alpha swings between 0.3 and 1.7 while the current GUI colour's RGB is kept. The colour is
    // restored after the label.
    float a = 0.3f + (Mathf.Sin(Time.time * 3f) + 1f) * 0.7f;
    Color flashColor = new Color(color.r, color.g, color.b, a);
    GUI.color = flashColor;
    MyGUI.Label(rect, strContent, style);
    GUI.color = color;
  }

  public static void DrawFlashTexture(Rect screenRect, Rect rect, Texture texture)
  {
    if (texture == null || Event.current.type != EventType.Repaint)
      return;
    // Same pulse as the other overload, but drawn through the clipping DrawTexture, so rect
    // selects and clips the image inside screenRect.
    float a = 0.6f + (Mathf.Sin(Time.time * 3f) + 1f) * 0.4f;
    Graphics.flashTextureMaterial.SetColor("_TintColor", new Color(1f, 1f, 1f, a));
    Graphics.DrawTexture(screenRect, texture, rect, Graphics.flashTextureMaterial);
  }

  public static void DrawLogoImage()
  {
    // If the logo is not loaded yet, this call only requests it, and the logo appears on a later
    // call.
    if (Resource.logoTexture == null)
    {
      Resource.LoadLogoTexture(true);
    }
    else
    {
      // Both sides use scaleX to keep the 450 by 149 aspect ratio. The logo is centred
      // horizontally, 80 scaled px from the top.
      float width = 450f * Utils.scaleX;
      float height = 149f * Utils.scaleX;
      Graphics.DrawEffectImage(new Rect((Screen.width - width) / 2f, 80f * Utils.scaleY, width, height), Resource.logoTexture);
    }
  }

  public static void DrawEffectImage(Rect rect, Texture2D texture, float fFrameTimeRate = 0.5f)
  {
    if (texture == null || Event.current.type != EventType.Repaint)
      return;
    // The material is created on first use and stored in Resource.logoEffectMat, so every caller
    // shares its parameters. fFrameTimeRate sets how fast _LightPos advances per second.
    if (Resource.logoEffectMat == null)
    {
      Resource.logoEffectMat = new Material(Shader.Find("TalraLia/UI Effect/HighLight"));
      Resource.logoEffectMat.SetFloat("_LightWidth", 0.1f);
      Resource.logoEffectMat.SetFloat("_LightPower", 1.5f);
      Resource.logoEffectMat.SetFloat("_LightAngel", 0.2f);
    }
    Resource.logoEffectMat.SetFloat("_LightPos", Time.time * fFrameTimeRate);
    UnityEngine.Graphics.DrawTexture(rect, texture, Resource.logoEffectMat);
  }

  /// <summary>
  /// Needs a texture or an icon name, and loads the icon by name when no texture is given. The
  /// flight starts enlarged by fScaleBigSize around rectS's centre. rectS (100,100,40,40) at 1.3
  /// starts as (94,94,52,52). Wait times are stored doubled and speeds halved, so a flight lasts
  /// about twice fFlyTime. A 200 px move at 0.7 s runs at about 143 px/s, taking 1.4 s.
  /// </summary>
  public static void AddIconReadyToFly(Rect rectS, Rect rectT, string strIcon, Texture2D icon = null, float fWaitTime = 0.5f, float fFlyTime = 0.7f, float fArriveWaitTime = 0f, float fScaleBigSize = 1.3f)
  {
    if (icon == null && strIcon == null)
      return;
    if (icon == null)
      icon = Resource.GetIcon(strIcon, 1, 1, false, false);
    if (Graphics.lFlyIcons == null)
      Graphics.lFlyIcons = new List<Graphics.FlyIcon>();
    Graphics.FlyIcon flyIcon = new Graphics.FlyIcon();
    flyIcon.texIcon = icon;
    flyIcon.strIcon = strIcon;
    flyIcon.rectS = rectS;
    flyIcon.fScaleBigSize = fScaleBigSize;
    flyIcon.rectNow = new Rect(rectS.x - rectS.width * (flyIcon.fScaleBigSize - 1f) * 0.5f, rectS.y - rectS.height * (flyIcon.fScaleBigSize - 1f) * 0.5f, rectS.width * flyIcon.fScaleBigSize, rectS.height * flyIcon.fScaleBigSize);
    flyIcon.rectT = rectT;
    flyIcon.fWaitTime = fWaitTime * 2f;
    flyIcon.fArriveWaitTime = fArriveWaitTime * 2f;
    flyIcon.fSpeedX = (flyIcon.rectT.x - flyIcon.rectNow.x) / fFlyTime * 0.5f;
    flyIcon.fSpeedY = (flyIcon.rectT.y - flyIcon.rectNow.y) / fFlyTime * 0.5f;
    flyIcon.fScaleSpeedWidth = (flyIcon.rectT.width - flyIcon.rectNow.width) / fFlyTime * 0.5f;
    flyIcon.fScaleSpeedHeight = (flyIcon.rectT.height - flyIcon.rectNow.height) / fFlyTime * 0.5f;
    Graphics.lFlyIcons.Add(flyIcon);
  }

  /// <summary>
  /// Icons form a chain: an icon is updated and drawn only if it is first or the one before it has
  /// isMoving set. Arrival clears isMoving, so the icons behind an arrived one pause and are not
  /// drawn until it is removed.
  /// </summary>
  public static void DrawFlyIcon()
  {
    if (Graphics.lFlyIcons == null || Graphics.lFlyIcons.Count == 0)
      return;
    for (int index = 0; index < Graphics.lFlyIcons.Count; ++index)
    {
      if (index <= 0 || Graphics.lFlyIcons[index - 1].isMoving)
      {
        // A countdown of 0 or below sets isMoving. That happens one frame after the positive time
        // runs out.
        if ((double) Graphics.lFlyIcons[index].fWaitTime > 0.0)
          Graphics.lFlyIcons[index].fWaitTime -= Time.deltaTime;
        else if ((double) Graphics.lFlyIcons[index].fWaitTime <= 0.0)
        {
          Graphics.lFlyIcons[index].fWaitTime = 0.0f;
          Graphics.lFlyIcons[index].isMoving = true;
        }
        if (Graphics.lFlyIcons[index].isMoving)
        {
          if (!Graphics.lFlyIcons[index].isXarrived)
          {
            Graphics.lFlyIcons[index].rectNow.x += Time.deltaTime * Graphics.lFlyIcons[index].fSpeedX;
            // Each axis counts as arrived once it is within 2 scaled px of the target or has
            // passed it in the direction of travel. A zero speed snaps straight to the target.
            if ((double) Graphics.lFlyIcons[index].fSpeedX > 0.0)
            {
              if ((double) Graphics.lFlyIcons[index].rectT.x - (double) Graphics.lFlyIcons[index].rectNow.x <= 2.0 * (double) Utils.scaleX)
                Graphics.lFlyIcons[index].isXarrived = true;
            }
            else if ((double) Graphics.lFlyIcons[index].fSpeedX < 0.0)
            {
              if ((double) Graphics.lFlyIcons[index].rectT.x - (double) Graphics.lFlyIcons[index].rectNow.x >= -2.0 * (double) Utils.scaleX)
                Graphics.lFlyIcons[index].isXarrived = true;
            }
            else
            {
              Graphics.lFlyIcons[index].rectNow.x = Graphics.lFlyIcons[index].rectT.x;
              Graphics.lFlyIcons[index].isXarrived = true;
            }
          }
          if (!Graphics.lFlyIcons[index].isYarrived)
          {
            Graphics.lFlyIcons[index].rectNow.y += Time.deltaTime * Graphics.lFlyIcons[index].fSpeedY;
            if ((double) Graphics.lFlyIcons[index].fSpeedY > 0.0)
            {
              if ((double) Graphics.lFlyIcons[index].rectT.y - (double) Graphics.lFlyIcons[index].rectNow.y <= 2.0 * (double) Utils.scaleY)
                Graphics.lFlyIcons[index].isYarrived = true;
            }
            else if ((double) Graphics.lFlyIcons[index].fSpeedY < 0.0)
            {
              if ((double) Graphics.lFlyIcons[index].rectT.y - (double) Graphics.lFlyIcons[index].rectNow.y >= -2.0 * (double) Utils.scaleY)
                Graphics.lFlyIcons[index].isYarrived = true;
            }
            else
            {
              Graphics.lFlyIcons[index].rectNow.y = Graphics.lFlyIcons[index].rectT.y;
              Graphics.lFlyIcons[index].isYarrived = true;
            }
          }
          // Width and height grow at their own rates until within 3 scaled px of the target, then
          // snap to it.
          if ((double) Mathf.Abs(Graphics.lFlyIcons[index].rectNow.width - Graphics.lFlyIcons[index].rectT.width) > 3.0 * (double) Utils.scaleX)
            Graphics.lFlyIcons[index].rectNow.width += Time.deltaTime * Graphics.lFlyIcons[index].fScaleSpeedWidth;
          else
            Graphics.lFlyIcons[index].rectNow.width = Graphics.lFlyIcons[index].rectT.width;
          if ((double) Mathf.Abs(Graphics.lFlyIcons[index].rectNow.height - Graphics.lFlyIcons[index].rectT.height) > 3.0 * (double) Utils.scaleY)
            Graphics.lFlyIcons[index].rectNow.height += Time.deltaTime * Graphics.lFlyIcons[index].fScaleSpeedHeight;
          else
            Graphics.lFlyIcons[index].rectNow.height = Graphics.lFlyIcons[index].rectT.height;
        }
        if (Graphics.lFlyIcons[index].texIcon != null)
          GUI.DrawTexture(Graphics.lFlyIcons[index].rectNow, Graphics.lFlyIcons[index].texIcon);
        if (Graphics.lFlyIcons[index].isXarrived && Graphics.lFlyIcons[index].isYarrived)
        {
          Graphics.lFlyIcons[index].isMoving = false;
          bool flag = true;
          // The arrival wait counts down only after both axes have arrived. The icon is removed
          // only when the wait is over and texIcon is set.
          Graphics.lFlyIcons[index].fArriveWaitTime -= Time.deltaTime;
          if ((double) Graphics.lFlyIcons[index].fArriveWaitTime > 0.0)
            flag = false;
          if (flag && Graphics.lFlyIcons[index].texIcon != null)
          {
            // Icons loaded by name go back through Resource.FreeIcon. Icons passed as textures are
            // unloaded directly.
            if (Graphics.lFlyIcons[index].strIcon != null)
            {
              Resource.FreeIcon(Graphics.lFlyIcons[index].strIcon);
              Graphics.lFlyIcons[index].texIcon = null;
            }
            else
              Resources.UnloadAsset(Graphics.lFlyIcons[index].texIcon);
            Graphics.lFlyIcons.RemoveAt(index);
            // Stops after a removal, so the icons after it skip this call and move up one index
            // for the next.
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Empty or null strings are ignored. A rect with positive size is used as given, and the string
  /// rises by its height. Otherwise an 80 scaled px strip is centred on the gdata area or on the
  /// screen. ihight of -1 means no rise, and a positive value sets a scaled rise.
  /// </summary>
  public static void AddStringReadyToFly(string str, GuiData gdata, Rect rect = default (Rect), float fFlyTime = 2f, int ihight = 0, GUIStyle style = null)
  {
    if (str == null || str == string.Empty)
      return;
    if (Graphics.lFlyStrings == null)
      Graphics.lFlyStrings = new List<Graphics.FlyString>();
    if (Graphics.lFlyWaitStrings == null)
      Graphics.lFlyWaitStrings = new List<Graphics.FlyString>();
    Graphics.FlyString flyString = new Graphics.FlyString();
    flyString.strContent = str;
    flyString.strContentToBlack = Regex.Replace(str, "<[^>]+>", string.Empty);
    flyString.fFlyTime = fFlyTime;
    if ((double) rect.width > 0.0 && (double) rect.height > 0.0)
    {
      flyString.iFlyHight = (int) rect.height;
      flyString.rectContent = rect;
      flyString.rectNow = rect;
    }
    else if (gdata != null)
    {
      flyString.iFlyHight = (int) (80.0 * (double) Utils.scaleY);
      flyString.rectContent = new Rect(0.0f, ((float) gdata.height - flyString.iFlyHight) * 0.5f, (float) gdata.width, flyString.iFlyHight);
      flyString.rectNow = new Rect(0.0f, ((float) gdata.height - flyString.iFlyHight) * 0.5f, (float) gdata.width, flyString.iFlyHight);
    }
    else
    {
      flyString.iFlyHight = (int) (80.0 * (double) Utils.scaleY);
      flyString.rectContent = new Rect(0.0f, ((float) Screen.height - (float) flyString.iFlyHight) * 0.5f, Screen.width, flyString.iFlyHight);
      flyString.rectNow = new Rect(0.0f, ((float) Screen.height - (float) flyString.iFlyHight) * 0.5f, Screen.width, flyString.iFlyHight);
    }
    if (ihight == -1)
      flyString.iFlyHight = 0;
    else if (ihight > 0)
      flyString.iFlyHight = (int) ((double) ihight * (double) Utils.scaleY);
    // Rise and fade both take about twice fFlyTime. An 80 px rise over 2 s gives 20 px/s and an
    // alpha drop of 0.2 per second.
    flyString.fSpeed = Mathf.Abs(flyString.iFlyHight / fFlyTime * 0.5f);
    flyString.fAlphaSpeed = Mathf.Abs(0.8f / fFlyTime * 0.5f);
    // Copies only font, size, alignment, wrap and colour into a new style, so fading and size
    // changes per string leave the caller's style untouched.
    if (style != null)
    {
      flyString.guiStyle = new GUIStyle();
      flyString.guiStyle.font = style.font;
      flyString.guiStyle.fontSize = style.fontSize;
      flyString.guiStyle.alignment = style.alignment;
      flyString.guiStyle.wordWrap = style.wordWrap;
      flyString.guiStyle.normal.textColor = style.normal.textColor;
    }
    else
    {
      flyString.guiStyle = new GUIStyle();
      flyString.guiStyle.font = CommonText.str26leftStyles[10].font;
      flyString.guiStyle.fontSize = CommonText.str26leftStyles[10].fontSize;
      flyString.guiStyle.alignment = CommonText.str26leftStyles[10].alignment;
      flyString.guiStyle.wordWrap = CommonText.str26leftStyles[10].wordWrap;
      flyString.guiStyle.normal.textColor = CommonText.str26leftStyles[10].normal.textColor;
    }
    flyString.normalColor = flyString.guiStyle.normal.textColor;
    flyString.iNormalFontSize = flyString.guiStyle.fontSize;
    flyString.iBigFontSize = flyString.guiStyle.fontSize + 2;
    // New strings wait in the queue, and DrawFlyString releases them one at a time.
    Graphics.lFlyWaitStrings.Add(flyString);
  }

  public static void DrawFlyString()
  {
    // Releases the oldest waiting string once fWaitTime has passed since the last release and
    // stamps its start time. The active list exists here because both lists are created together.
    if (Graphics.lFlyWaitStrings != null && Graphics.lFlyWaitStrings.Count > 0 && (double) Time.time - (double) Graphics.fStoreTime > (double) Graphics.fWaitTime)
    {
      Graphics.fStoreTime = Time.time;
      Graphics.lFlyWaitStrings[0].fStoreTime = Time.time;
      Graphics.lFlyStrings.Add(Graphics.lFlyWaitStrings[0]);
      Graphics.lFlyWaitStrings.RemoveAt(0);
    }
    if (Graphics.lFlyStrings == null || Graphics.lFlyStrings.Count == 0)
      return;
    for (int index = 0; index < Graphics.lFlyStrings.Count; ++index)
    {
      // A string is removed only after fFlyTime has passed and it has risen at least iFlyHight.
      // With ihight -1, the rise and speed are 0, so it goes after fFlyTime. The break leaves the
      // rest for the next call.
      if ((double) Time.time - (double) Graphics.lFlyStrings[index].fStoreTime >= (double) Graphics.lFlyStrings[index].fFlyTime && (double) Graphics.lFlyStrings[index].rectContent.y - (double) Graphics.lFlyStrings[index].rectNow.y >= (double) Graphics.lFlyStrings[index].iFlyHight)
      {
        Graphics.lFlyStrings[index] = null;
        Graphics.lFlyStrings.RemoveAt(index);
        break;
      }
      Graphics.lFlyStrings[index].rectNow.y -= Time.deltaTime * Graphics.lFlyStrings[index].fSpeed;
      Graphics.lFlyStrings[index].normalColor.a -= Time.deltaTime * Graphics.lFlyStrings[index].fAlphaSpeed;
      Graphics.lFlyStrings[index].guiStyle.normal.textColor = Graphics.lFlyStrings[index].normalColor;
      // The font is 2 sizes larger while alpha is between 0.85 and 0.95. Starting at alpha 1 with
      // a fade of 0.2 per second, that is from 0.25 s to 0.75 s after release.
      if ((double) Graphics.lFlyStrings[index].normalColor.a < 0.949999988079071)
      {
        if ((double) Graphics.lFlyStrings[index].normalColor.a > 0.850000023841858)
          Graphics.lFlyStrings[index].guiStyle.fontSize = Graphics.lFlyStrings[index].iBigFontSize;
        else
          Graphics.lFlyStrings[index].guiStyle.fontSize = Graphics.lFlyStrings[index].iNormalFontSize;
      }
      if (Graphics.lFlyStrings[index].strContent != null)
        MyGUI.Label(Graphics.lFlyStrings[index].rectNow, Graphics.lFlyStrings[index].strContent, Graphics.lFlyStrings[index].guiStyle);
    }
  }

  /// <summary>
  /// Frees each icon's texture the same way as on arrival, then empties and nulls all three lists.
  /// The next Add call recreates them.
  /// </summary>
  public static void FreeFlyIconAndString()
  {
    if (Graphics.lFlyIcons != null)
    {
      for (int index = 0; index < Graphics.lFlyIcons.Count; ++index)
      {
        if (Graphics.lFlyIcons[index] != null && !(Graphics.lFlyIcons[index].texIcon == null))
        {
          if (Graphics.lFlyIcons[index].strIcon != null)
          {
            Resource.FreeIcon(Graphics.lFlyIcons[index].strIcon);
            Graphics.lFlyIcons[index].texIcon = null;
          }
          else
            Resources.UnloadAsset(Graphics.lFlyIcons[index].texIcon);
        }
      }
      Graphics.lFlyIcons.Clear();
      Graphics.lFlyIcons = null;
    }
    if (Graphics.lFlyStrings != null)
    {
      Graphics.lFlyStrings.Clear();
      Graphics.lFlyStrings = null;
    }
    if (Graphics.lFlyWaitStrings == null)
      return;
    Graphics.lFlyWaitStrings.Clear();
    Graphics.lFlyWaitStrings = null;
  }

  public static void Generate3dRectMesh(out Mesh mesh, float fWidth, float fLength)
  {
    mesh = new Mesh();
    // A flat quad in the XZ plane, centred on X, running from z = 0 to fLength. v is 1 at z = 0
    // and 0 at the far end.
    Vector3[] vertices = new Vector3[4]{ new Vector3(-fWidth * 0.5f, 0.0f, 0.0f), new Vector3(fWidth * 0.5f, 0.0f, 0.0f), new Vector3(-fWidth * 0.5f, 0.0f, fLength), new Vector3(fWidth * 0.5f, 0.0f, fLength) };
    Vector2[] uvs = new Vector2[4]{ new Vector2(0.0f, 1f), new Vector2(1f, 1f), new Vector2(0.0f, 0.0f), new Vector2(1f, 0.0f) };
    int[] triangles = new int[6]{ 0, 2, 1, 1, 2, 3 };
    mesh.vertices = vertices;
    mesh.uv = uvs;
    mesh.triangles = triangles;
  }

  public static void Generate3dFanMesh(out Mesh mesh, float fAngel = 360f)
  {
    mesh = new Mesh();
    // Splits the angle into 10 degree segments, plus one partial segment for the remainder,
    // truncated to whole degrees. At 95 degrees: 9 full segments and 5 degrees left give 10
    // segments and 12 vertices. At 360, the 38th vertex coincides with the first.
    int fullSegmentCount = (int) ((double) fAngel / 10.0);
    float remainderAngle = (float) (int) ((double) fAngel % 10.0) * ((float) Math.PI / 180f);
    int segmentCount = fullSegmentCount + ((double) remainderAngle > 0.0 ? 1 : 0);
    int vertexCount = Mathf.Clamp(segmentCount + 2, 3, ushort.MaxValue);
    Vector3[] vertices = new Vector3[vertexCount];
    Vector2[] uvs = new Vector2[vertexCount];
    // The fan is centred on +Z and starts at -fAngel/2. Vertex 0 is the centre, and the rim lies
    // on the unit circle.
    float angle = ((float) Math.PI / 180f) * (-fAngel * 0.5f);
    vertices[0] = Vector3.zero;
    uvs[0] = Vector2.zero;
    vertices[1].x = Mathf.Sin(angle);
    vertices[1].y = 0.0f;
    vertices[1].z = Mathf.Cos(angle);
    // The UVs map the unit circle into 0..1, with u = (x + 1) / 2 and v = (1 - z) / 2.
    uvs[1].x = (vertices[1].x + 1f) * 0.5f;
    uvs[1].y = (float) -(((double) vertices[1].z - 1.0) * 0.5);
    int index = 1;
    while (index < fullSegmentCount + 1)
    {
      // Adds the 10 degree step in radians.
      angle += 0.1745329f;
      vertices[index + 1].x = Mathf.Sin(angle);
      vertices[index + 1].y = 0.0f;
      vertices[index + 1].z = Mathf.Cos(angle);
      uvs[index + 1].x = (vertices[index + 1].x + 1f) * 0.5f;
      uvs[index + 1].y = (float) -(((double) vertices[index + 1].z - 1.0) * 0.5);
      ++index;
    }
    if ((double) remainderAngle > 0.0)
    {
      vertices[index + 1].x = Mathf.Sin(angle + remainderAngle);
      vertices[index + 1].y = 0.0f;
      vertices[index + 1].z = Mathf.Cos(angle + remainderAngle);
      uvs[index + 1].x = (vertices[index + 1].x + 1f) * 0.5f;
      uvs[index + 1].y = (float) -(((double) vertices[index + 1].z - 1.0) * 0.5);
    }
    mesh.vertices = vertices;
    mesh.uv = uvs;
    int[] triangles = new int[segmentCount * 3];
    // Each triangle joins the centre to two neighbouring rim vertices: 0,1,2, then 0,2,3, and so
    // on.
    for (int segmentIndex = 0; segmentIndex < segmentCount; ++segmentIndex)
    {
      triangles[segmentIndex * 3] = 0;
      triangles[segmentIndex * 3 + 1] = (segmentIndex + 1) % vertices.Length;
      triangles[segmentIndex * 3 + 2] = (segmentIndex + 2) % vertices.Length;
    }
    mesh.triangles = triangles;
  }

  public static Mesh Generate3dSquareMesh(Vector3 size)
  {
    Mesh mesh = new Mesh();
    // Four walls without a top or bottom, centred on the origin. Each wall has its own 4 vertices
    // in the order front (-z), right (+x), back (+z) and left (-x), so that each wall has its own
    // UVs.
    Vector3[] vertices = new Vector3[16];
    Vector2[] uvs = new Vector2[16];
    int[] triangles = new int[24];
    float x = size.x * 0.5f;
    float y = size.y * 0.5f;
    float z = size.z * 0.5f;
    vertices[0] = new Vector3(-x, y, -z);
    vertices[1] = new Vector3(-x, -y, -z);
    vertices[2] = new Vector3(x, y, -z);
    vertices[3] = new Vector3(x, -y, -z);
    vertices[4] = new Vector3(x, y, -z);
    vertices[5] = new Vector3(x, -y, -z);
    vertices[6] = new Vector3(x, y, z);
    vertices[7] = new Vector3(x, -y, z);
    vertices[8] = new Vector3(x, y, z);
    vertices[9] = new Vector3(x, -y, z);
    vertices[10] = new Vector3(-x, y, z);
    vertices[11] = new Vector3(-x, -y, z);
    vertices[12] = new Vector3(-x, y, z);
    vertices[13] = new Vector3(-x, -y, z);
    vertices[14] = new Vector3(-x, y, -z);
    vertices[15] = new Vector3(-x, -y, -z);
    // u across a wall is the wall's width divided by the height, so the texture tiles without
    // stretching. For size (2,1,3), the front and back run u from 0 to 2 and the sides from 0 to
    // 3.
    float uAlongX = size.x / size.y;
    float uAlongZ = size.z / size.y;
    uvs[0] = new Vector2(0.0f, 1f);
    uvs[1] = new Vector2(0.0f, 0.0f);
    uvs[2] = new Vector2(uAlongX, 1f);
    uvs[3] = new Vector2(uAlongX, 0.0f);
    uvs[4] = new Vector2(0.0f, 1f);
    uvs[5] = new Vector2(0.0f, 0.0f);
    uvs[6] = new Vector2(uAlongZ, 1f);
    uvs[7] = new Vector2(uAlongZ, 0.0f);
    uvs[8] = new Vector2(0.0f, 1f);
    uvs[9] = new Vector2(0.0f, 0.0f);
    uvs[10] = new Vector2(uAlongX, 1f);
    uvs[11] = new Vector2(uAlongX, 0.0f);
    uvs[12] = new Vector2(0.0f, 1f);
    uvs[13] = new Vector2(0.0f, 0.0f);
    uvs[14] = new Vector2(uAlongZ, 1f);
    uvs[15] = new Vector2(uAlongZ, 0.0f);
    // Each wall uses two triangles, (1,0,2) and (1,2,3), relative to its first vertex.
    for (int index = 0; index < 4; ++index)
    {
      int triangleStart = index * 6;
      int baseVertex = index * 4;
      triangles[triangleStart] = baseVertex + 1;
      triangles[triangleStart + 1] = baseVertex;
      triangles[triangleStart + 2] = baseVertex + 2;
      triangles[triangleStart + 3] = baseVertex + 1;
      triangles[triangleStart + 4] = baseVertex + 2;
      triangles[triangleStart + 5] = baseVertex + 3;
    }
    mesh.vertices = vertices;
    mesh.uv = uvs;
    mesh.triangles = triangles;
    return mesh;
  }

  public static Mesh Generate3dCircularMesh(float radius = 0.5f, float height = 1f)
  {
    // An open tube centred on y = 0. height is halved to get the top and bottom y, and radius × 2
    // scales u.
    height *= 0.5f;
    float diameter = radius * 2f;
    Mesh mesh = new Mesh();
    Vector3[] vertices = new Vector3[96];
    Vector2[] uvs = new Vector2[96];
    int[] triangles = new int[288];
    // 48 columns of a top and bottom vertex, each a 2π/48 step around the Y axis. u grows by uStep
    // times the diameter per column.
    float angleStep = 0.1308997f;
    float uStep = 0.01052632f;
    for (int index = 0; index < 48; ++index)
    {
      vertices[index * 2 + 1].x = vertices[index * 2].x = Mathf.Sin(index * angleStep) * radius;
      vertices[index * 2].y = height;
      vertices[index * 2 + 1].z = vertices[index * 2].z = Mathf.Cos(index * angleStep) * radius;
      vertices[index * 2 + 1].y = -height;
      uvs[index * 2] = new Vector2(index * uStep * diameter, 1f);
      uvs[index * 2 + 1] = new Vector2(index * uStep * diameter, 0.0f);
    }
    // Each column pair makes a quad with the next pair. The modulo wraps the last quad to vertices
    // 0 and 1, which closes the tube.
    for (int index = 0; index < 48; ++index)
    {
      triangles[index * 6] = index * 2;
      triangles[index * 6 + 1] = (index * 2 + 1) % vertices.Length;
      triangles[index * 6 + 2] = (index * 2 + 2) % vertices.Length;
      triangles[index * 6 + 3] = (index * 2 + 2) % vertices.Length;
      triangles[index * 6 + 4] = (index * 2 + 1) % vertices.Length;
      triangles[index * 6 + 5] = (index * 2 + 3) % vertices.Length;
    }
    mesh.vertices = vertices;
    mesh.uv = uvs;
    mesh.triangles = triangles;
    return mesh;
  }

  public static void DrawSinglePixelRect(Rect rect, Color color)
  {
    // Only exact red, green or blue draw anything, using the matching RGBTex entry. The right and
    // bottom lines sit at x + width and y + height, so the outline covers width + 1 by height + 1
    // px.
    if (color == Color.red)
    {
      GUI.DrawTexture(new Rect(rect.x, rect.y, rect.width, 1f), CommonTexture2.RGBTex[0]);
      GUI.DrawTexture(new Rect(rect.x, rect.y, 1f, rect.height), CommonTexture2.RGBTex[0]);
      GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y, 1f, rect.height), CommonTexture2.RGBTex[0]);
      GUI.DrawTexture(new Rect(rect.x, rect.y + rect.height, rect.width, 1f), CommonTexture2.RGBTex[0]);
    }
    else if (color == Color.green)
    {
      GUI.DrawTexture(new Rect(rect.x, rect.y, rect.width, 1f), CommonTexture2.RGBTex[1]);
      GUI.DrawTexture(new Rect(rect.x, rect.y, 1f, rect.height), CommonTexture2.RGBTex[1]);
      GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y, 1f, rect.height), CommonTexture2.RGBTex[1]);
      GUI.DrawTexture(new Rect(rect.x, rect.y + rect.height, rect.width, 1f), CommonTexture2.RGBTex[1]);
    }
    else
    {
      if (color != Color.blue)
        return;
      GUI.DrawTexture(new Rect(rect.x, rect.y, rect.width, 1f), CommonTexture2.RGBTex[2]);
      GUI.DrawTexture(new Rect(rect.x, rect.y, 1f, rect.height), CommonTexture2.RGBTex[2]);
      GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y, 1f, rect.height), CommonTexture2.RGBTex[2]);
      GUI.DrawTexture(new Rect(rect.x, rect.y + rect.height, rect.width, 1f), CommonTexture2.RGBTex[2]);
    }
  }

  /// <summary>
  /// Builds a flat ribbon in the XZ plane, with two vertices per point, one on each side, each half
  /// the line width from the point. Fewer than 2 points returns null. Three points give 6 vertices
  /// and 12 triangle indices.
  /// </summary>
  public static Mesh MakeLineMesh(Vector3[] points, float line_width, float uv_scale)
  {
    if (points.Length < 2)
      return null;
    List<Vector3> vertexList = new List<Vector3>();
    List<Vector2> uvList = new List<Vector2>();
    List<int> triangleList = new List<int>();
    float u = 0.0f;
    float halfWidth = line_width * 0.5f;
    int lastIndex = points.Length - 1;
    Vector3 previousSegment = Vector3.zero;
    Vector3 segment = Vector3.zero;
    Vector3 offset = Vector3.right * halfWidth;
    for (int index = 0; index < lastIndex; ++index)
    {
      segment = points[index + 1] - points[index];
      // At an inner point, the side offset is perpendicular to the sum of the incoming and
      // outgoing directions. At the first point, the previous segment is zero, so the offset
      // follows the first segment alone. For points (0,0,0) and (0,0,1), the offset is along +X.
      Vector3 jointDirection = segment.normalized + previousSegment.normalized;
      // The offset uses the normalised sum of the segment directions, so its length is half the
      // line width.
      offset = Vector3.Cross(Vector3.up, jointDirection.normalized) * halfWidth;
      previousSegment = segment;
      vertexList.Add(points[index] - offset);
      vertexList.Add(points[index] + offset);
      uvList.Add(new Vector2(u, 1f));
      uvList.Add(new Vector2(u, 0.0f));
      // u grows by each segment's length over uv_scale, so the texture repeats once every uv_scale
      // units along the line.
      u += segment.magnitude / uv_scale;
      int baseVertex = index * 2;
      triangleList.Add(baseVertex + 1);
      triangleList.Add(baseVertex);
      triangleList.Add(baseVertex + 2);
      triangleList.Add(baseVertex + 2);
      triangleList.Add(baseVertex + 3);
      triangleList.Add(baseVertex + 1);
    }
    // The last point uses only the last segment's direction.
    offset = Vector3.Cross(Vector3.up, previousSegment.normalized) * line_width * 0.5f;
    vertexList.Add(points[lastIndex] - offset);
    vertexList.Add(points[lastIndex] + offset);
    uvList.Add(new Vector2(u, 1f));
    uvList.Add(new Vector2(u, 0.0f));
    return new Mesh() { vertices = vertexList.ToArray(), uv = uvList.ToArray(), triangles = triangleList.ToArray() };
  }

  public static void DrawPropsInfo(Rect rectIcon, Props prop, bool isExistNumBG = false)
  {
    if (prop == null)
      return;
    // The quality background is drawn first. If the icon is not loaded, this call starts loading
    // it and shows only the background.
    GUI.DrawTexture(rectIcon, CommonTexture2.PropsColorBGSquare[prop.iQuality]);
    if (prop.texPicture == null)
      prop.texPicture = Resource.GetIcon(prop.strPictureName, 1, 1, false, false);
    else
      GUI.DrawTexture(rectIcon, prop.texPicture);
    GUIStyle[] numberStyles;
    GUIStyle[] nameStyles;
    // Icons up to 70 scaled px wide use the 16 size styles, and larger ones use the 18 size
    // styles. With a number background, both texts are centred. Otherwise the count is
    // right-aligned and the name left-aligned.
    if ((double) rectIcon.width <= 70.0 * (double) Utils.scaleX)
    {
      if (isExistNumBG)
      {
        numberStyles = CommonText.str16middleStyles;
        nameStyles = CommonText.str16middleStyles;
      }
      else
      {
        numberStyles = CommonText.str16rightStyles;
        nameStyles = CommonText.str16leftStyles;
      }
    }
    else if (isExistNumBG)
    {
      numberStyles = CommonText.str18middleStyles;
      nameStyles = CommonText.str18middleStyles;
    }
    else
    {
      numberStyles = CommonText.str18rightStyles;
      nameStyles = CommonText.str18leftStyles;
    }
    float fontSize = numberStyles[0].fontSize;
    float halfFontSize = fontSize * 0.5f;
    float labelOffsetY = fontSize * 1.6f;
    if (isExistNumBG)
    {
      // With a number background, the background and count are drawn only for stacks larger than
      // 1.
      if (prop.iCurStack > 1)
      {
        GUI.DrawTexture(rectIcon, CommonTexture2.NumBG);
        MyGUI.Label(new Rect(rectIcon.x, rectIcon.y + rectIcon.height - labelOffsetY, rectIcon.width, fontSize), prop.iCurStack.ToString(), numberStyles[0]);
      }
    }
    else
    {
      // For one item category, the name is drawn inside a group only about two font sizes wide, so
      // longer names are cut off.
      if (prop.iBigType == EnumManager.iEnumPropsBigType[3] && prop.iSecondType == EnumManager.iEnumDaoJuSecondType[5])
      {
        GUI.BeginGroup(new Rect(rectIcon.x + halfFontSize, rectIcon.y + rectIcon.height - labelOffsetY, fontSize * 2f + 2f, fontSize + 2f));
        MyGUI.Label(new Rect(1f, 1f, fontSize * prop.strName.Length + 2f, fontSize + 2f), prop.strName, nameStyles[10]);
        GUI.EndGroup();
      }
      if (prop.iCurStack > 1)
        MyGUI.Label(new Rect(rectIcon.x - halfFontSize, rectIcon.y + rectIcon.height - labelOffsetY, rectIcon.width, fontSize), prop.iCurStack.ToString(), numberStyles[0]);
    }
    // Items of big type 1 whose iCurNaiJiu is 0 or less get a flashing label over the icon.
    if (prop.iBigType == EnumManager.iEnumPropsBigType[1] && prop.iCurNaiJiu <= 0)
      Graphics.DrawFlashLable(rectIcon, S._("修理"), CommonText.str20middleStyles[7]);
    if (prop.isCanBeUse)
      return;
    // The cannot-use overlay is drawn last, over everything else, when isCanBeUse is false.
    GUI.DrawTexture(rectIcon, CommonTexture2.CannotUseSquare);
  }

  public static void DrawRewardInfo(Rect rectIcon, Reward reward, bool isExistNumBG = false)
  {
    if (reward == null)
      return;
    GUI.DrawTexture(rectIcon, CommonTexture2.PropsColorBGSquare[reward.iQuality]);
    // Type 1 rewards with id up to 128 use the built-in economic icons, drawn only when the id is
    // a valid index from 1 up. Other rewards load their icon on the first call and draw it on
    // later calls.
    if (reward.iType == 1 && reward.id <= 128)
    {
      if (reward.id >= 1 && reward.id < CommonIcon.EconomicIcon.Length)
        GUI.DrawTexture(rectIcon, CommonIcon.EconomicIcon[reward.id]);
    }
    else if (reward.texIcon == null)
      reward.texIcon = Resource.GetIcon(reward.strIcon, 1, 1, false, false);
    else
      GUI.DrawTexture(rectIcon, reward.texIcon);
    GUIStyle[] numberStyles;
    GUIStyle[] nameStyles;
    if ((double) rectIcon.width <= 70.0 * (double) Utils.scaleX)
    {
      if (isExistNumBG)
      {
        numberStyles = CommonText.str16middleStyles;
        nameStyles = CommonText.str16middleStyles;
      }
      else
      {
        numberStyles = CommonText.str16rightStyles;
        nameStyles = CommonText.str16leftStyles;
      }
    }
    else if (isExistNumBG)
    {
      numberStyles = CommonText.str18middleStyles;
      nameStyles = CommonText.str18middleStyles;
    }
    else
    {
      numberStyles = CommonText.str18rightStyles;
      nameStyles = CommonText.str18leftStyles;
    }
    float fontSize = numberStyles[0].fontSize;
    float halfFontSize = fontSize * 0.5f;
    float labelOffsetY = fontSize * 1.6f;
    // With a number background, a count of 0 or less ends the call before the background is drawn.
    // Counts go through Utils.ValueFormatToMillion.
    if (isExistNumBG)
    {
      if (reward.iNum <= 0)
        return;
      GUI.DrawTexture(rectIcon, CommonTexture2.NumBG);
      MyGUI.Label(new Rect(rectIcon.x, rectIcon.y + rectIcon.height - labelOffsetY, rectIcon.width, fontSize), Utils.ValueFormatToMillion(reward.iNum), numberStyles[0]);
    }
    else
    {
      // The name is shown for ids whose leading digits are 305 at either scale. Both 30512345 /
      // 100000 and 305000000 / 1000000 give 305.
      int shortIdCategory = reward.id / 100000;
      int longIdCategory = reward.id / 1000000;
      if (shortIdCategory == 305 || longIdCategory == 305)
      {
        GUI.BeginGroup(new Rect(rectIcon.x + halfFontSize, rectIcon.y + rectIcon.height - labelOffsetY, fontSize * 2f + 2f, fontSize + 2f));
        MyGUI.Label(new Rect(1f, 1f, fontSize * reward.strName.Length + 2f, fontSize + 2f), reward.strName, nameStyles[10]);
        GUI.EndGroup();
      }
      if (reward.iNum <= 0)
        return;
      MyGUI.Label(new Rect(rectIcon.x - fontSize / 2f, rectIcon.y + rectIcon.height - fontSize * 1.5f, rectIcon.width, fontSize), Utils.ValueFormatToMillion(reward.iNum), numberStyles[0]);
    }
  }

  public static void SetMissionComplete()
  {
    // A call while the frames are playing is ignored, so the animation always runs to its end.
    if (Graphics.isMissionCompPlaying)
      return;
    Graphics.isMissionCompPlaying = true;
    Graphics.iMissionCompTexIndex = 0;
    Graphics.fMissionCompTimeStore = Time.time;
  }

  public static void DrawMissionComplete()
  {
    if (!Graphics.isMissionCompPlaying || CommonTexture2.MissionComplete == null || !(CommonTexture2.MissionComplete[0] != null))
      return;
    // Every frame is sized from frame 0, scaled by Utils.fightGUIScale, and centred at the top of
    // the screen.
    float x = (Screen.width - CommonTexture2.MissionComplete[0].width * Utils.fightGUIScale) * 0.5f;
    float y = 0.0f;
    float width = CommonTexture2.MissionComplete[0].width * Utils.fightGUIScale;
    float height = CommonTexture2.MissionComplete[0].height * Utils.fightGUIScale;
    if (Graphics.iMissionCompTexIndex >= 0 && Graphics.iMissionCompTexIndex < CommonTexture2.MissionComplete.Length && CommonTexture2.MissionComplete[Graphics.iMissionCompTexIndex] != null)
      GUI.DrawTexture(new Rect(x, y, width, height), CommonTexture2.MissionComplete[Graphics.iMissionCompTexIndex]);
    // Advances one frame after more than fMissionCompTimeSpace seconds. With 10 frames at 0.1 s,
    // the animation lasts just over 1 s and stops after the last frame.
    if ((double) Time.time - (double) Graphics.fMissionCompTimeStore <= (double) Graphics.fMissionCompTimeSpace)
      return;
    if (Graphics.iMissionCompTexIndex + 1 < CommonTexture2.MissionComplete.Length)
    {
      Graphics.fMissionCompTimeStore = Time.time;
      ++Graphics.iMissionCompTexIndex;
    }
    else
      Graphics.isMissionCompPlaying = false;
  }

  public static void SetMissonProgress(string strProgress)
  {
    // A new message replaces the current one and restarts it at full opacity.
    Graphics.strMissionProgress = strProgress;
    Graphics.fMissionProgTimeStore = Time.time;
    Graphics.fMissionProgressAlpah = 1f;
  }

  public static void DrawMissonProgress()
  {
    if (Graphics.strMissionProgress == null || (double) Graphics.fMissionProgressAlpah <= 0.0)
      return;
    float x = 0.0f;
    float y = 115f * Utils.fightGUIScale;
    float width = Screen.width;
    float height = 40f * Utils.fightGUIScale;
    // The text stays opaque for fMissionProgTimeStay seconds. Its alpha then falls by 0.5 per
    // second, so with alpha 1 it fades out over 2 s and then stops drawing.
    if ((double) Time.time - (double) Graphics.fMissionProgTimeStore <= (double) Graphics.fMissionProgTimeStay)
    {
      MyGUI.Label(new Rect(x, y, width, height), Graphics.strMissionProgress, CommonText.str22middleStyles[0]);
    }
    else
    {
      Graphics.fMissionProgressAlpah -= Time.deltaTime * 0.5f;
      Color color = GUI.color;
      GUI.color = new Color(1f, 1f, 1f, Graphics.fMissionProgressAlpah);
      MyGUI.Label(new Rect(x, y, width, height), Graphics.strMissionProgress, CommonText.str22middleStyles[0]);
      GUI.color = color;
    }
  }

  public static void StartCameraRotateGuid()
  {
    // The guide textures are 2 by 2 sprite sheets, so one cell is half the texture on each side.
    // Both sides are scaled by scaleX, and the cell is centred on the screen.
    float rotateGuideWidth = (float) (CommonTexture2.RotateCameraGuid.width / 2) * Utils.scaleX;
    float rotateGuideHeight = (float) (CommonTexture2.RotateCameraGuid.height / 2) * Utils.scaleX;
    Graphics.rectRotateCamera = new Rect((Screen.width - rotateGuideWidth) / 2f, (Screen.height - rotateGuideHeight) / 2f, rotateGuideWidth, rotateGuideHeight);
    float scaleGuideWidth = (float) (CommonTexture2.ScaleCameraGuid.width / 2) * Utils.scaleX;
    float scaleGuideHeight = (float) (CommonTexture2.ScaleCameraGuid.height / 2) * Utils.scaleX;
    Graphics.rectScaleCamera = new Rect((Screen.width - scaleGuideWidth) / 2f, (Screen.height - scaleGuideHeight) / 2f, scaleGuideWidth, scaleGuideHeight);
    // The rotate guide starts fDelayShowRotateTime seconds from now, and any running scale guide
    // is cancelled.
    Graphics.fStoreStartRotateTime = Time.time + Graphics.fDelayShowRotateTime;
    Graphics.isShowRotateGuid = true;
    Graphics.isShowScaleGuid = false;
    Control.audioManager.PlayVoice("rs-31");
  }

  public static void DrawCameraRotateGuid()
  {
    if (!Graphics.isShowRotateGuid && !Graphics.isShowScaleGuid)
      return;
    // The rotate guide cycles its 4 cells at 4 frames per second for fRotateStepTime seconds. It
    // then hands over to the scale guide after fDelayShowScaleTime, unless
    // Config.GetIsLockedVisualAngle() returns true. With the defaults, rotation shows from 1 s to
    // 4 s after the start and scaling from 5 s to 8 s.
    if (Graphics.isShowRotateGuid && (double) Time.time - (double) Graphics.fStoreStartRotateTime >= 0.0)
    {
      if ((double) Time.time - (double) Graphics.fStoreStartRotateTime < (double) Graphics.fRotateStepTime)
      {
        Graphics.DrawFrameTexture(Graphics.rectRotateCamera, CommonTexture2.RotateCameraGuid, 2, 2, (int) ((double) Time.time * 4.0));
      }
      else
      {
        Graphics.isShowRotateGuid = false;
        if (!Config.GetIsLockedVisualAngle())
        {
          Graphics.isShowScaleGuid = true;
          Graphics.fStoreStartScaleTime = Time.time + Graphics.fDelayShowScaleTime;
        }
      }
    }
    if (!Graphics.isShowScaleGuid || (double) Time.time - (double) Graphics.fStoreStartScaleTime < 0.0)
      return;
    if ((double) Time.time - (double) Graphics.fStoreStartScaleTime < (double) Graphics.fScaleStepTime)
    {
      Graphics.DrawFrameTexture(Graphics.rectScaleCamera, CommonTexture2.ScaleCameraGuid, 2, 2, (int) ((double) Time.time * 4.0));
    }
    else
    {
      Graphics.isShowScaleGuid = false;
    }
  }

  /// <summary>
  /// State of one flying icon. rectS is the start, rectNow the current rect and rectT the target.
  /// Speeds are in px per second, and the two arrival flags are set per axis by DrawFlyIcon.
  /// </summary>
  public class FlyIcon
  {
    public Texture2D texIcon;
    public string strIcon;
    public Rect rectS;
    public Rect rectNow;
    public Rect rectT;
    public float fWaitTime;
    public bool isMoving;
    public float fArriveWaitTime;
    public float fScaleBigSize;
    public float fSpeedX;
    public float fSpeedY;
    public bool isXarrived;
    public bool isYarrived;
    public float fScaleSpeedWidth;
    public float fScaleSpeedHeight;
  }

  /// <summary>
  /// State of one rising, fading string. rectContent is the start rect and rectNow the moving one.
  /// iFlyHight is the rise distance, and normalColor holds the fading colour that is copied into
  /// guiStyle each frame. strContentToBlack is the tag-stripped copy of the text.
  /// </summary>
  public class FlyString
  {
    public Rect rectContent;
    public Rect rectNow;
    public int iFlyHight;
    public string strContent;
    public string strContentToBlack;
    public float fSpeed;
    public float fAlphaSpeed;
    public float fFlyTime;
    public float fStoreTime;
    public GUIStyle guiStyle;
    public int iBigFontSize;
    public int iNormalFontSize;
    public Color normalColor;
  }
}
