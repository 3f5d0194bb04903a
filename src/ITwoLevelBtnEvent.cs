/*
 * Declares click callbacks for a two-level button menu; a second-level click also passes its
 * first-level ID.
 */
using UnityEngine;

public interface ITwoLevelBtnEvent {

    void ClickFirstLevelBtn(int iFirstLevelBtnID);
    void ClickSecondLevelBtn(int iFirstLevelBtnID,int iSecondLevelBtnID);


}
