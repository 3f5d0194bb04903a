/// <summary>
/// Confirms or cancels team actions through three dialog handlers, and defines a mostly empty
/// athletics panel. On OK, each dialog calls the athletics team manager with true, null and, where
/// it has one, the stored role id, then closes the current GUI. On cancel, each dialog only closes.
/// The panel takes its layout from a resource in Init and toggles its visibility and focus flags.
/// </summary>
public class LeaveTeamQuestion : IGUIEvent {

	public LeaveTeamQuestion() {

	}

	public void ProcessOK() //处理确定按钮点击事件
	{
		Control.athleticsTeamManager.HandleLeaveArena (true, null);
		Control.guiManager.CloseGUI ();
	}

	public void ProcessCancel() //处理取消按钮点击事件 
	{
		Control.guiManager.CloseGUI ();
	} 

}

public class MoveOutTeamQuestion : IGUIEvent {

	private int roleID;

	/// <summary>
	/// The role id is kept from construction and used only when OK is pressed.
	/// </summary>
	public MoveOutTeamQuestion(int id) {
		roleID = id;
	}

	public void ProcessOK() //处理确定按钮点击事件
	{
		Control.athleticsTeamManager.HandleForceLeaveArena (true, roleID, null);
		Control.guiManager.CloseGUI ();
	}

	public void ProcessCancel() //处理取消按钮点击事件 
	{
		Control.guiManager.CloseGUI ();
	} 

}

public class TransTeamLeaderQuestion : IGUIEvent {

	private int roleID;

	public TransTeamLeaderQuestion(int id) {
		roleID = id;
	}

	public void ProcessOK() //处理确定按钮点击事件
	{
		Control.athleticsTeamManager.HandleTransferArenaLeader (true, roleID, null);
		Control.guiManager.CloseGUI ();
	}

	public void ProcessCancel() //处理取消按钮点击事件 
	{
		Control.guiManager.CloseGUI ();
	} 

}

public class AthleticsShieldGUI : IGUI {
	
	//界面逻辑数据
	private GuiData gdata;
	
	//界面资源
	private GUIResource guiRes;

	public AthleticsShieldGUI() {

	}
	
	//初始化
	public void Init() {
		
		this.gdata = new GuiData();
		this.gdata.isShow = false;
		this.gdata.id = GUIDef.GUI_AthleticsShieldGUI;
		// Init must run before SetGUIResourceList, since guiRes is created only here.
		this.guiRes = new GUIResource("AthleticsCalcGUI", true, -1, -1);
		// The cast drops the fraction, so an origin of 12.7 becomes 12.
		this.gdata.x = (int)this.guiRes.ox;
		this.gdata.y = (int)this.guiRes.oy;
		this.gdata.width = this.guiRes.width;
		this.gdata.height = this.guiRes.height;

	}
	
	//把界面资源信息放进界面资源管理器
	public void SetGUIResourceList() {
		
		Control.guiManager.guiResources.Add(guiRes);
		
	}
	
	//关闭界面之前处理
	public void Close() {
		
	}
	
	//界面每帧处理
	public void Action() {
		
	}
	
	//界面每帧绘制
	public void Draw() {
		
	}
	
	//事件处理，由事件管理器进行调用
	public void GUIEvent(int eventType) {
		
	}
	
	//打开界面
	public void Open() {
		
		this.gdata.isShow = true;
	}
	
	//返回当前按键操作
	public int CurrentClickButton() {
		
		// This always returns 0, because the panel tracks no click state.
		return 0;
	}

	public void DrawHintBox(UnityEngine.Rect targetposition, bool showme, HintType type) {

	}
	
	//返回界面数据
	public GuiData GetGUIData() {
		return this.gdata;
	}

	//是否具有焦点
	public void SetFoucs(bool ok) {
		//是否接受鼠标事件
		this.gdata.isFocus = ok;
	}



}
