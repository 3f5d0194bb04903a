/*
 * MonoBehaviour that loads a story script and runs its commands through a StoryCommand, one per
 * frame. RunStory skips any story whose id is at or below the player's iStoryProcess. Otherwise it
 * parses each line of the file into a Command, then clears isPause and sets isEnable. Update then
 * calls Run, which executes the next command unless a command has paused it and is waiting for
 * Resume. When the list runs out, the player's progress is set to the story id and the stored
 * objects and assets are released.
 */
using System;
using System.Collections.Generic;
using System.IO; 
using UnityEngine;

public class StoryManager : MonoBehaviour {
	
	List<Command> storyCommandList = new List<Command>();
	/// <summary>
	/// Static, so Clear destroys and unloads everything registered here, no matter which instance
	/// registered it.
	/// </summary>
	public static Dictionary<string, GameObject> storyGameObjectDict = new Dictionary<string, GameObject>();
	public static List<string> storyAssetList = new List<string>();
	StoryCommand storyCommand;
	int commandIndex;
	public bool isPause;
	/// <summary>
	/// Update and SetFinishStatus do nothing while this is false.
	/// </summary>
	public static bool isEnable;
	public static int ASSETS_SKILL = 0;
	public static int ASSETS_ACTOR = 1;
	bool isNeedRemove;
	public static GameObject editorgo;
	public static float x;
	public static float y;
	public static float z;
	public static int currentStoryProcess;
	
	
	void Start() {
		storyCommand = new StoryCommand(this);		
		// Stays paused until RunStory has loaded commands.
		isPause = true;
		LoadStoryData();
	}
	
	void LoadStoryData()
	{

	}
	
	public bool IsRunning()
	{
		return isEnable;
	}

	public int CheckStory(StoryToggleType type, long data) {
		int storyid = 0;
		
		return storyid;
	} 
	
	public void RunStory(int storyid) {
		// For example, with iStoryProcess at 3, stories 1 to 3 return at once and only higher ids
		// run.
		if (PlayerManager.player.iStoryProcess >= storyid) {
			return;
		} else {
			currentStoryProcess = storyid;
		}
		string path = Resource.S_DIR + "/d/s" + storyid + ".dat";
		string[] vars = File.ReadAllLines(path);
		if (vars != null) {
			for (int i = 0; i < vars.Length; i++) {
				Command c = new Command();
				// func is the text before the first '('. A line without '(' becomes a command
				// named by the whole line, with no parameters.
				string[] tmp = vars[i].Split( new char[] {'('} );
				
				c.func = tmp[0];
				
				// Parameters are parsed only when the parentheses enclose some text, so a line
				// like Func() leaves parmList null.
				if (vars[i].IndexOf("(") >= 0 && vars[i].IndexOf(")") > vars[i].IndexOf("(") + 1) {
					int openParen = vars[i].IndexOf("(");
					int closeParen = vars[i].IndexOf(")");
					// Uses the first '(' and the first ')'. For example, "Talk(a, b)" gives ["a",
					// " b"], and the space is kept because the pieces are not trimmed.
					string parmStr = vars[i].Substring(openParen + 1, closeParen - openParen - 1);
	
					string[] parms = parmStr.Split( new char[] {','} );
					if (parms != null) {
						c.parmList = new List<string>();
						for (int j = 0; j < parms.Length; j++) {
							c.parmList.Add(parms[j]);
						}
					}
				}
				// Every line, blank ones included, becomes a command, and a blank one matches no
				// name in RunCommand.
				storyCommandList.Add(c);
			}
			vars = null;
			isPause = false;
			isEnable = true;
			CommandStart();
		}
	}
	
	void Run()
	{
		if (isPause) {
			return;
		}
		if (commandIndex >= storyCommandList.Count) {
			CommandEnd();
			Free();
			return;
		}
		Command c = storyCommandList[commandIndex];
		if (c != null) {
			storyCommand.RunCommand(c);
			// The index moves past a command as soon as it runs, so after a pausing command Resume
			// continues with the next one.
			commandIndex++;
		}
	}
	
	public void Resume()
	{
		isPause = false;
	}
	
	public void Clear()
	{
		var keys = storyGameObjectDict.Values;
		foreach(GameObject go in keys) {
			Destroy(go);
		}
		storyGameObjectDict.Clear();
		foreach(string assetPath in storyAssetList) {
			AssetManager.Instance.UnLoadAsset(assetPath, false);
		}
		storyAssetList.Clear();
	}
	
	void Free()
	{
		isEnable = false;
		isPause = true;
		storyCommandList.Clear();
		Clear();
	}
	
	void CommandStart()
	{
	}
	
	void CommandEnd()
	{
		// Progress is recorded only when the whole list has run, so a story cut short will run
		// again.
		commandIndex = 0;
		PlayerManager.player.iStoryProcess = currentStoryProcess;
	}

	public void SetFinishStatus(int type)
	{
		if (!isEnable){
			return;
		}
		// Only talk, fade, camera move and camera scale codes resume the manager, and any other
		// code is ignored.
		if (type == StoryCommand.FINISH_TALK) {
			Resume();
		} else if (type == StoryCommand.FINISH_FADE) {
			Resume();
		} else if (type == StoryCommand.FINISH_CAMERA_MOVE) {
			Resume();
		} else if (type == StoryCommand.FINISH_CAMERA_SCALE) {
			Resume();
		}
	}
	
	public void PushGameObjectDict(string key, GameObject go)
	{
	}
	
	public void LoadedAsset(Asset asset, int type)
	{
	}

	public void SetActorAction(GameObject go, string action, WrapMode mode)
	{
	}
	
	void RemoveStoryData()
	{

	}
	
	void Update() {
		if (!isEnable) {
			return;
		}
		// Run comes before storyCommand.Update, so a delay that ends this frame lets the next
		// command run only on the following frame.
		Run();
		storyCommand.Update();
	}

}
