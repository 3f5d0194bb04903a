/*
 * Loads a binary layout from the Layout folder and turns it into id-keyed rectangles and textures
 * for an immediate-mode GUI window. The file is read in a fixed order (width, height, a short
 * count of rectangles with their entries, then a short count of images with their entries), so the
 * reads in both constructors must stay in this sequence. The four-argument constructor scales
 * every rectangle from a 1280x720 design space to the chosen screen size and computes the window
 * origin. The single-argument constructor keeps raw layout coordinates. Textures come from a
 * shared dictionary or the Resources folders, and Free unloads only the ones this instance loaded
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIResource
{
    /// <summary>
    /// Multipliers from design pixels to screen pixels; 1 means unscaled, and Load and both Scale
    /// overloads overwrite them.
    /// </summary>
    public float scale_x = 1.0f;
    public float scale_y = 1.0f;

    // Editor设置时的显示分辨率
    public int iBaseWidth = 1280;
    public int iBaseHight = 720;

	/// <summary>
	/// Layout rectangles keyed by the id stored in the file; a repeated id keeps the last entry
	/// read.
	/// </summary>
	public Dictionary<int,Rect> rects;
	public Dictionary<int,Texture2D> images;
	/// <summary>
	/// Textures in file order, index-aligned with freeFlag, whereas images holds the same textures
	/// keyed by id.
	/// </summary>
	public Texture2D[] images2;
	/// <summary>
	/// True where the texture at the same index in images2 was loaded by this instance, so Free
	/// unloads it; false for entries taken from the shared dictionary.
	/// </summary>
	public bool[] freeFlag; 
	
    /// <summary>
    /// Window size after any scaling; ox and oy hold the window's top-left origin on screen.
    /// </summary>
    public float width;
	public float height;
	public float ox;
	public float oy;

    
    private bool isNeedSet = false;		// 是否需要调整

	public GUIResource(string file,bool auto,int x = -1,int y = -1)
	{
        Load(file, auto, x, y);
	}

    // 加载配置文件，IGUI内需要上主内存时只有此加载方式
    public GUIResource(string file)
    {
        // Reads the same format as Load but applies no scaling and sets no origin, so ox and oy
        // stay at 0 and rects hold raw file coordinates.
        ReadFile rf = new ReadFile("Layout/" + file);

        width = rf.GetInt();
        // A width one pixel short of the screen is snapped to it, so 1279 on a 1280-wide screen
        // becomes 1280.
        if (Screen.width - width == 1)
        {
            width = Screen.width;
        }
        height = rf.GetInt();
        int RectCount = rf.GetShort();
        rects = new Dictionary<int, Rect>();
        for (int i = 0; i < RectCount; i++)
        {
            int id = rf.GetInt();
            int x = rf.GetInt();
            int y = rf.GetInt();
            int w = rf.GetInt();
            int h = rf.GetInt();			  
            rects[id] = new Rect(x, y, w, h);
        }
        int ImageCount = rf.GetShort();
        images = new Dictionary<int, Texture2D>();
        images2 = new Texture2D[ImageCount];
        freeFlag = new bool[ImageCount];
        for (int i = 0; i < ImageCount; i++)
        {
            int id = rf.GetInt();
            string imageName = rf.GetString();
			// Textures already in the shared dictionary are reused and left unflagged; others are
			// loaded only from the UI3 folder and flagged so Free unloads them.
			if (!Resource.uibaseTextureDict.ContainsKey(imageName)) 
			{
				images2[i] = (Texture2D)Resources.Load("UI3/" + imageName, typeof(Texture2D));
				freeFlag[i] = true;
			}
			else
			{
				images2[i] = Resource.uibaseTextureDict[imageName];
			}
			images[id] = images2[i];

        }
        rf.Close();
        rf = null;
    }

	
	/// <summary>
	/// 载入
	/// </summary>
	/// <param name='file'>配置文件</param>
	/// <param name='auto'>是否需要自动调整（true）</param>
	/// <param name='ox'>偏移坐标X</param>
	/// <param name='oy'>偏移坐标Y</param>
	private void Load(string file,bool auto,int ox,int oy)
	{
		ReadFile rf = new ReadFile("Layout/" + file);
		
		width = rf.GetInt();
        if (Screen.width - width == 1)
        {
            width = Screen.width;
        }
		height = rf.GetInt();
		int RectCount = rf.GetShort();
		rects = new Dictionary<int, Rect>();
        
		int screenWidth = 0,screenHeight = 0;//实际需要缩放的分辨率
		// With auto the design-space values are scaled; without it scale_x and scale_y keep their
		// current values (1 on a new instance), and width and height stay as read.
		if(auto)
		{
		    if (GUIManager.is43Screen)
			{
                // 目前只为了前端界面创建角色适配，不通用，不加入配置文件
                if (width < iBaseWidth - 200 && height >= iBaseHight && file.Equals("NPCFunctionGUI"))
                {
                    // Integer division truncates before multiplying, so a 768-pixel-high screen
                    // gives 768 / 9 = 85, times 15 = 1275 wide.
                    screenWidth = Screen.height / 9 * 15;
	                screenHeight = Screen.height;
                }
                else
                {
                    screenWidth = (int)GUIManager.guiWidth;
                    screenHeight = (int)GUIManager.guiHeight;
                }
			}
			else
			{
				screenWidth = Screen.width;
				screenHeight = Screen.height;
			}
			// Scale(int,int) only sets the ratios against 1280x720 and publishes them to
			// GUIManager; the rectangles are scaled further down as they are read.
			Scale(screenWidth,screenHeight);
			
			// Rounds to the nearest pixel: 800 wide at scale 1.5 gives (int)(1200.5) = 1200.
			this.width	= (float)(int)(this.width * scale_x + 0.5f);
			this.height	= (float)(int)(this.height * scale_y + 0.5f);
		}
		
        // Either coordinate equal to -1 centres the window (screen 1920, width 1200 gives ox =
        // 360); a pair with any non-zero value is scaled; 0,0 leaves ox and oy unchanged.
        if (ox == -1 || oy == -1)
        {//求原点偏移
            this.ox = (Screen.width - this.width) / 2;
            this.oy = (Screen.height - this.height) / 2;
        }
        else if (ox != 0 || oy != 0)
        {//有指定原点偏移值
            this.ox = ox * scale_x;
            this.oy = oy * scale_y;
        }
		
		float lx = 0, ly = 0;
		// 部分界面不适合坐标原点往中移
		isNeedSet = file.Equals("PackageGUI") || file.Equals("PlayerAttributeGUI") ||	
				file.Equals("PlayerAttributeGUI_SW") || file.Equals("PlayerAttributeGUI_CH") ||
				file.Equals("UnionPayGUI") || file.Equals("AliPayGUI") || file.Equals("ShenzhouPayGUI") || 
				file.Equals("OtherPlayerAttributeGUI") || file.Equals("PlayerOfficerGUI") || 
				file.Equals("EquipStrengthenGUI") || file.Equals("EquipHitStarsGUI") || file.Equals("EquipFengLingGUI") || 
				file.Equals("EquipFixGUI") || file.Equals("EquipStonesGUI") || file.Equals("FashionStrengthenGUI") || 
				file.Equals("FashionStrengthenGUI_QH") || file.Equals("FashionJianDingGUI");
		// For the layouts listed above the origin is added into every rectangle, so their rects
		// are in screen coordinates; for all other layouts they stay relative to ox and oy.
		if (isNeedSet)
		{
			lx = this.ox;
			ly = this.oy;
		}
		
        for (int i = 0; i < RectCount; i++)
        {
            int id = rf.GetInt();
			int x  = rf.GetInt();
            int y  = rf.GetInt();
            int w  = rf.GetInt();
            int h  = rf.GetInt();

            rects[id] = new Rect(x * scale_x + lx, y * scale_y + ly, w * scale_x, h * scale_y);
        }
        int ImageCount = rf.GetShort();
        images = new Dictionary<int, Texture2D>();
        images2 = new Texture2D[ImageCount];
		freeFlag = new bool[ImageCount];
        for (int i = 0; i < ImageCount; i++)
        {
            int id = rf.GetInt();
            string imageName = rf.GetString();
			// Lookup order for textures not in the shared dictionary is the language folder, then
			// the generic UI folder, then the UI/_icon placeholder; each texture loaded here is
			// flagged for Free.
			if (!Resource.uibaseTextureDict.ContainsKey(imageName)) 
			{
				images2[i] = Resources.Load("UI/" + Config.language + "/" + imageName, 
					typeof(Texture2D)) as Texture2D;
				if (images2[i] == null)
				{
					images2[i] = Resources.Load("UI/" + imageName, typeof(Texture2D)) as Texture2D;
				}
				if (images2[i] == null)
				{
					images2[i] = Resources.Load("UI/_icon", typeof(Texture2D)) as Texture2D;
				}
				freeFlag[i] = true;
			}
			else
			{
				images2[i] = Resource.uibaseTextureDict[imageName];
			}
			images[id] = images2[i];
        }
        rf.Close();
        rf = null;
	}
	
	/// <summary>
	/// 缩放 - 根据指定宽高
	/// </summary>
	/// <param name='x'>本地界面宽</param>
	/// <param name='y'>本地界面高</param>
	public void Scale(float x,float y)
	{
		// Action multiplies the current rects and size by these factors, so calling this overload
		// twice compounds them.
		scale_x = x;
		scale_y = y;
		Action();
	}

	/// <summary>
	/// 缩放 - 根据指定整屏宽高
	/// </summary>
	/// <param name='screenw'>Screenw.</param>
	/// <param name='screenh'>Screenh.</param>
	public void Scale(int screenw,int screenh)
	{
		// Ratios are taken against a fixed 1280x720 size, so a 1920x1080 screen gives 1.5 and 1.5;
		// rects, width and height are not touched here.
		scale_x = (float)screenw / 1280f;
		scale_y = (float)screenh / 720f;
        GUIManager.scaleUIX = scale_x;
        GUIManager.scaleUIY = scale_y;
	}
	
	// 获取收放比例
	public void GetScale(out float x, out float y)
	{
		x = scale_x;
		y = scale_y;
	}
	
	private void Action()
	{
			// Keys are copied into a list first so the dictionary is not written while its key
			// collection is being enumerated.
			List<int> list = new List<int>(rects.Keys);
			foreach(int k in list)
			{
				Rect r = rects[k];
				rects[k] = new Rect(r.x * scale_x, r.y * scale_y, r.width * scale_x, r.height * scale_y);
			}
			float w = this.width * scale_x;
			float h = this.height * scale_y;
			// Shifts the origin by half the size change so the scaled window keeps its centre:
			// width 800 at scale 0.5 becomes 400 and ox grows by 200.
			this.ox = this.ox + (this.width - w) * 0.5f;
			this.oy = this.oy + (this.height - h) * 0.5f;
			this.width = w;
			this.height = h;
	}

	/// <summary>
	/// 界面切换时坐标偏移量
	/// </summary>
	/// <param name="ok">是否需要缩放</param>
	/// <param name="x">左右偏移</param>
	/// <param name="y">上下偏移</param>
	public void Replace(bool ok, float x, float y)
	{
		Debuger.Log("Replace");
		Debuger.Log("x=" + x);
		Debuger.Log("y=" + y);
		// Adds the offset to every rect, multiplied by the current scale when ok is true, so
		// callers can pass design-space offsets; width, height, ox and oy are left unchanged.
		float hscale, vscale;
		if (ok)
		{
			hscale = scale_x;
			vscale = scale_y;		// 缩放
		}	
		else
		{
			hscale = 1.0f;
			vscale = 1.0f;		// 不缩放
		}
		// Keys are copied into an array before rects are written back, for the same reason as in
		// Action.
		int[] keyArry = new int[rects.Count];
		int i = 0;
		foreach(int okey in rects.Keys)
		{
			keyArry[i++] = okey;
		}
		for (i = 0; i < keyArry.Length; i++)
		{
			Rect r = rects[keyArry[i]];
			r.x += x * hscale;
			r.y += y * vscale;
			rects[keyArry[i]] = new Rect(r.x, r.y, r.width, r.height);
		}
	}

    public void Free()
    {
        for (int i = 0; i < images2.Length; i++)
        {
			// Only textures this instance loaded are unloaded; shared ones are just dropped from
			// the array.
			if (freeFlag[i]) 
			{
			    Resources.UnloadAsset(images2[i]);
			    images2[i] = null;
			}
        }
        // images and images2 become null while rects is only cleared, so nothing may look up
        // images or call Free again after this.
        images2 = null;
        images.Clear();
        images = null;
		
		
		rects.Clear();
    }
	
	// 测试使用
	public void Free2()
    {
        // Drops references the same way as Free but calls no UnloadAsset, so textures loaded by
        // this instance stay loaded.
        for (int i = 0; i < images2.Length; i++)
        {
			if (freeFlag[i]) 
			{
			    images2[i] = null;
			}
        }
        images2 = null;
        images.Clear();
        images = null;
		
		rects.Clear();
    }
}
