using UnityEngine;

public class TaAwardGameGUI : IGUI {
	GuiData gData;
	GUIResource guiRes;

	public TaAwardGameGUI(){
	}
	/// <summary>
	/// Init must run first, since guiRes is only created there.
	/// </summary>
	public void SetGUIResourceList(){
		Control.guiManager.guiResources.Add(guiRes);
	}
	public void Init(){
		gData = new GuiData();
		gData.isShow = false;
		gData.id = 253;
		gData.isSingleUI = true;
		guiRes = new GUIResource("TaAwardGameGUI",true,-1,-1);
		gData.x = (int)guiRes.ox;
		gData.y = (int)guiRes.oy;
		gData.width = guiRes.width;
		gData.height = guiRes.height;
		// Starting in the shrinking phase makes Action shrink first: wi falls from 120 until it
		// reaches 80, then rises back toward 95.
		drawThisorThat=true;
	}
	public void Open(){
		gData.isShow = true;
	}
	public void Close(){
		gData.isShow = false;
		// Draw checks gData for null because Close clears it.
		gData=null;
		guiRes.Free();
	}

	float wi=120;
	/// <summary>
	/// he starts at 0 and moves by the same amount as wi. If wi stops just under 80 (a drop of
	/// about 40), he is about -40. It then rises by about 15 while wi climbs back to 95, ending
	/// near -25.
	/// </summary>
	float he;
	float speed=120;
	bool drawThisorThat;
	
	/// <summary>
	/// At speed 120 per second, the shrink phase takes about a third of a second. The grow phase
	/// then takes about an eighth of a second.
	/// </summary>
	public void Action(){
			if(drawThisorThat){
				if(wi>80){
					wi-=Time.deltaTime*speed;
					he-=Time.deltaTime*speed;
				}else{
					drawThisorThat=false;
				}
			}else{
				if(wi<95){
					wi+=Time.deltaTime*speed;
					he+=Time.deltaTime*speed;
				}
			}
	}
	public void Draw(){
		if(gData != null && gData.isShow){
			GUI.BeginGroup(new Rect(gData.x,gData.y,gData.width,gData.height));
			Window((int)gData.id);
			GUI.EndGroup();
		}
	}
	private void Window(int windowId){
		GUI.DrawTexture(guiRes.rects[80],guiRes.images[80]);
		GUI.DrawTexture(guiRes.rects[65],guiRes.images[65]);
		GUI.DrawTexture(guiRes.rects[66],guiRes.images[66]);
		GUI.DrawTexture(guiRes.rects[67],guiRes.images[66]);
		GUI.DrawTexture(guiRes.rects[68],guiRes.images[68]);
		GUI.DrawTexture(guiRes.rects[69],guiRes.images[69]);
		GUI.DrawTexture(guiRes.rects[70],guiRes.images[70]);
		GUI.DrawTexture(guiRes.rects[71],guiRes.images[70]);
		GUI.DrawTexture(guiRes.rects[72],guiRes.images[70]);
		GUI.DrawTexture(guiRes.rects[73],guiRes.images[73]);
		GUI.DrawTexture(guiRes.rects[74],guiRes.images[74]);
		GUI.DrawTexture(guiRes.rects[75],guiRes.images[74]);


		GUI.Label(guiRes.rects[82],S._("奖励"),CommonText.str24middleStyles[0]);
		GUI.Label(guiRes.rects[77],S._("经验:"),CommonText.str24leftStyles[0]);
		GUI.Label(guiRes.rects[78],S._("金币:"),CommonText.str24leftStyles[0]);
		GUI.Label(guiRes.rects[79],S._("声望:"),CommonText.str24leftStyles[0]);

		if (MyGUI.Button(guiRes.rects[85], S._("确定"),CommonStyle.buttonStyle35, CommonText.outLineColors[2])) {
			GUIEvent (1);
			return;
		}

		// Adding the negative he to width and height draws these two images smaller than their
		// layout size. The top-left corner stays fixed.
		GUI.DrawTexture(new Rect(guiRes.rects[76].x,guiRes.rects[76].y,guiRes.rects[76].width+he,guiRes.rects[76].height+he),guiRes.images[76]);
		GUI.DrawTexture(new Rect(guiRes.rects[81].x,guiRes.rects[81].y,guiRes.rects[81].width+he,guiRes.rects[81].height+he),guiRes.images[81]);
	}

	public int CurrentClickButton() {
		return -1;
	}
	public void DrawHintBox(Rect targetposition, bool showme,HintType type) {
		
	}
	public GuiData GetGUIData(){
		return gData;
	}
	public void GUIEvent(int eventType){
		// The event type is recorded even when focus or input state causes it to be ignored.
		Control.guiManager.currentGUIEventType=eventType;
		if (!gData.isFocus || !Control.inputManager.GetState())
			return;
		if(eventType==1){
			Control.guiManager.CloseGUI();
		}
	}
    public void SetFoucs(bool ok) {
        gData.isFocus = ok;
    }
}
