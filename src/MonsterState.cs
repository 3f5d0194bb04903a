/*
 * A monster actor built on MilitaryState. Each frame it stops early when Action() returns false.
 * InitData runs the base setup, marks the last round complete, enables AI, seeds a cooldown entry
 * for each received skill and replaces the patrol route with three fixed points.
 */
using UnityEngine;
using System;

public class MonsterState : MilitaryState
{
    //============================================================================================
    
  
    // Update is called once per frame
    void Update()
    {
        if (!Action())
        {
            return;
        }
     }

   

    //============================================================================================
    void OnGUI() {
       

        // Sets the shared GUI matrix each GUI pass.
        GUI.matrix = GUIManager.gui_matrix;
    }
    public override void InitData(MilitaryBornSync data)
    {
        base.InitData(data);
        isCompleteLastRound = true;
        isAiEnable = true;
        if(data.skills!=null){
            for (int i = 0; i < data.skills.Length; i++) {
                // Repeated skill ids are skipped so Add does not throw on a duplicate key; each
                // new entry starts at -1.
                if(!coldSkill.ContainsKey(data.skills[i])){
                    coldSkill.Add(data.skills[i], -1);
                }
            }
        }
        mData.patrols = new Vector3[3] { new Vector3(71.18f, -9.98f, 16.95f),
            new Vector3(81.7f, -9.8f, 18.9f),
            new Vector3(72.8f, -8.59f, 36.7f)};//增加友善怪物的巡逻点;
    }


    void Start()
    {
    }

    //==================================================================
}
