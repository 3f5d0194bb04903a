/*
 * A remote player actor that adds nothing to MilitaryState: its Update and Start are empty, so its
 * behaviour is inherited from the base class.
 */
using UnityEngine;
using NSpeex;

public class OtherPlayerState : MilitaryState
{
    //============================================================================================

    // Update is called once per frame
    void Update()
    {

      
    }
    //============================================================================================
    void Start()
    {
    }

    //============================================================================================
}
