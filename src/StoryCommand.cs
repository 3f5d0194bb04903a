/*
 * Runs parsed story commands for a StoryManager by matching the command name to a method. Talk and
 * Pause set manager.isPause, which stops the manager advancing until something calls Resume.
 * DelayTime starts a countdown that Update spends each frame before resuming the manager. The
 * counter path resumes the manager once ProcessCounter has brought counter back to zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryCommand
{
	/// <summary>
	/// FINISH_LOAD defaults to 0. StoryManager.SetFinishStatus compares incoming codes against
	/// these values.
	/// </summary>
	public static int FINISH_LOAD;
	public static int FINISH_TALK = 1;
	public static int FINISH_MOVE = 2;
	public static int FINISH_FADE = 3;
	public static int FINISH_REMOVE = 4;
	public static int FINISH_SCENE = 5;
	public static int FINISH_CAMERA_MOVE = 6;
	public static int FINISH_CAMERA_SCALE = 7;
	public bool isDelayTime;
	public int counter;
	public float delayTime;
	StoryManager manager;
	
	public StoryCommand(StoryManager manager)
	{
		this.manager = manager;		
	
	}
	
	public void RunCommand(Command c)
	{
		// Names must match exactly and with the same case. An unknown name does nothing, and the
		// manager moves on to the next command.
		if (c.func.Equals("DelayTime")) {
			DelayTime(c.parmList);
		} else if (c.func.Equals("Pause")) {
			Pause();
		} else if (c.func.Equals("Talk")) {
			Talk(c.parmList);
		} else if (c.func.Equals("FadeOutIn")) {
			FadeOutIn(c.parmList);
		}else if (c.func.Equals("CaremaAnimation")) {
			CaremaAnimation(c.parmList);
		} else if (c.func.Equals("CaremaFollow")) {
			CaremaFollow(c.parmList);
		} else if (c.func.Equals("CaremaTarget")) {
			CaremaTarget(c.parmList);
		} else if (c.func.Equals("CaremaPosition")) {
			CaremaPosition(c.parmList);
		}
		
	}
	
	public void Update()
	{
		if (isDelayTime) {
			// For example, DelayTime(1500) sets 1.5 seconds, and the manager resumes on the first
			// frame where the total elapsed frame time goes past it.
			delayTime -= Time.deltaTime;
			if (delayTime < 0) {
				isDelayTime = false;
				delayTime = 0;
				manager.Resume();
			}
		}
	}
	
	public void ProcessCounter()
	{
		// Each call undoes one Counter call. A value at zero or below is clamped to 0 and resumes
		// the manager.
		counter--;
		if (counter <= 0) {
			counter = 0;
			manager.Resume();
		}
	}
	
	public void Counter()
	{
		counter++;
	}
	
	public void DelayTime(List<string> parm)
	{
		isDelayTime = true;
		// The value is in milliseconds. This throws if the line had no parameters, because
		// parmList is then null.
		int dt = int.Parse(parm[0]);
		delayTime = dt / 1000f;
	}
	
	public void Pause()
	{
		manager.isPause = true;
	}
	
	public void SetCounter(int count)
	{
		counter = count;
	}
	
	public void WaitCounter()
	{
		
	}
	
	/// <summary>
	/// parm[0] and parm[1] go to the story dialog. The manager stays paused until SetFinishStatus
	/// receives FINISH_TALK.
	/// </summary>
	public void Talk(List<string> parm)
	{
		string tm = parm[0];
		string tx = parm[1];
		Control.guiManager.OpenGUI(new GameStoryGUI(tm, tx));
		Pause();
	}
	
	public void FadeOutIn(List<string> parm)
	{
		int type = int.Parse(parm[0]);
		// Type 1 calls FadeInOut(false), and any other value calls it with true.
		if (type == 1) {
			Control.sceneManager.FadeInOut(false);
		} else {
			Control.sceneManager.FadeInOut(true);
		}
	}
	
	public void CaremaAnimation(List<string> parm)
	{
		int addType = int.Parse(parm[0]);
	}
	
	public void CaremaPosition(List<string> parm)
	{
		// float.Parse throws on text it cannot read as a number, so a malformed script line stops
		// here.
		float x = float.Parse(parm[0]);
		float y = float.Parse(parm[1]);
		float z = float.Parse(parm[2]);
		float rx = float.Parse(parm[3]);
		float ry = float.Parse(parm[4]);
		float rz = float.Parse(parm[5]);
		
	}
	
	public void CaremaMove(List<string> parm)
	{
		string account = parm[0];
		int move = int.Parse(parm[1]);
		int scale = int.Parse(parm[2]);
	}
	
	public void CaremaFollow(List<string> parm)
	{
		string account = parm[0];
		int active = int.Parse(parm[1]);
	}
	
	public void CaremaTarget(List<string> parm)
	{
		string account = parm[0];
		int active = int.Parse(parm[1]);
		float tx = float.Parse(parm[2]);
		float ty = float.Parse(parm[3]);
		float tz = float.Parse(parm[4]);
		
	}
	
	public void CaremaScale(List<string> parm)
	{
		float scale = float.Parse(parm[0]);
	}
	
	public void CaremaShake(List<string> parm)
	{
		float degrees = float.Parse(parm[0]);
		int frequency = int.Parse(parm[1]);
	}
}
