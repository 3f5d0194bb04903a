/// <summary>
/// Event ids of the windows that have no event enum of their own; the names shared with
/// EnumGUIEventType keep its values. The EVENT_SELECT_*/EVENT_SET_LANGUAGE names are window ids
/// (gdata.id) of the server windows: GUIDef's, which GUIDefine and the managers use too.
/// </summary>
public static class GUIEventType
{
	public const int EXIT_CHILD_GUI_EVENT = 0;
	public const int EVENT_2_GUI_EVENT = 1;
	public const int GET_MORE = 2;
	public const int EVENT_1_GUI_EVENT = 3;
	public const int BUTTON_CLOSE = 4;
	public const int BUTTON_EMAIL = 5;
	public const int BUTTON_GM = 6;
	public const int BUTTON_SURE = 7;
	public const int CLOSE_WINDOW = 8;
	public const int CloseButtonMouseDown = 9;
	public const int EVENT_SELECT_POST = GUIDef.GUI_ServerSelectPostGUI;
	public const int EVENT_SELECT_REGION = GUIDef.GUI_ServerSelectGUI;
	public const int EVENT_SET_LANGUAGE = GUIDef.GUI_SetLanguageGUI;
	public const int EXIT = 13;
	public const int GUIEventClose = 14;
	public const int GUIEventDo = 15;
	public const int GUIEventViewReward = 16;
	public const int HIDE = 17;
	public const int HangUpGUISetLifeLowerPercent = 18;
	public const int HangUpGUISetReliveTimes = 19;
	public const int NOEVENT = 20;
	public const int OK = 21;
	public const int RECHARGING = 22;
	public const int SELECTPET_BUTTON_CANCEL = 23;
	public const int SELECTPET_BUTTON_OK = 24;
	public const int SELECTPET_COMPOSE_2 = 25;
	public const int SELECTPET_SHOW_SKILL_DES = 26;
	public const int StartAutoFighting = 27;
	public const int VIEW = 28;
}
