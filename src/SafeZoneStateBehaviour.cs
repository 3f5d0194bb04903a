/*
 * Tracks whether the local player's character controller is inside this object's zone on each
 * physics step. On each crossing it shows a timed tip, posts a local chat message and sets the
 * player unit's IsInSafeZone flag. SetShapeSize supplies the shape and size that the test uses.
 * OnDestroy clears the flag if the player was inside.
 */
using UnityEngine;

public class SafeZoneState : MonoBehaviour
{
    public FieldArea safezone_info;
    /// <summary>
    /// This is the last known inside state. Messages fire only when a test result differs from it,
    /// so each crossing is announced once and not on every step.
    /// </summary>
    private bool is_already_in = false;
    private EZoneShape zone_shape;
    /// <summary>
    /// Vector3.one converts to (1,1), which is the size used until SetShapeSize runs.
    /// </summary>
    private Vector2 zone_size = Vector3.one;
    void FixedUpdate()
    {
        // This check also protects IsInPlayerSafeZone, which reads LocalPlayerUnit directly.
        if (!ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit)
        {
            return;
        }
        if (is_already_in)
        {
            if (!IsInPlayerSafeZone())
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(3f, S._("您已离开安全区"),CommonText.textColors[7],false));
                // The chat text depends only on whether a current pet with a live game object
                // exists.
                if (PetManager.CurrPetState == null || PetManager.CurrPetState.BaseGameObject == null)
                {
                    ChatSystemManager.HandleLoaclMessage(S._("您已离开安全区"), ChatMessageChannel.CMC_FORCE,0);

                }
                else
                {
                    ChatSystemManager.HandleLoaclMessage(S._("您已离开安全区，宠物切换为战斗状态"), ChatMessageChannel.CMC_FORCE,0);
                }
                ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.IsInSafeZone = false;
                is_already_in = false;
            }
        }
        else
        {
            if (IsInPlayerSafeZone())
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(3f, S._("您已进入安全区"), CommonText.textColors[1],false));
                if (PetManager.CurrPetState == null || PetManager.CurrPetState.BaseGameObject == null)
                {
                    ChatSystemManager.HandleLoaclMessage(S._("您已进入安全区"), ChatMessageChannel.CMC_FORCE,0);
                }
                else
                {
                    ChatSystemManager.HandleLoaclMessage(S._("您已进入安全区，宠物切换为无敌跟随状态"), ChatMessageChannel.CMC_FORCE,0);
                }
                ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.IsInSafeZone = true;
                is_already_in = true;
            }
        }
    }
    void OnDestroy()
    {
        if (is_already_in)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(3f, S._("您已离开安全区"),CommonText.textColors[7],false));
            ChatSystemManager.HandleLoaclMessage(S._("您已离开安全区"), ChatMessageChannel.CMC_FORCE,0);
            // The player unit may already be gone when this object is destroyed.
            if (ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit!=null)
            {
                ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.IsInSafeZone = false;
            }
            is_already_in = false;
        }
    }
    public void SetShapeSize(EZoneShape shape, Vector2 size)
    {
        zone_shape = shape;
        zone_size = size;
    }
    public bool IsInPlayerSafeZone()
    {
        CharacterController Controller = ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.Controller;
        if (Controller)
        {
            switch (zone_shape)
            {
                case EZoneShape.Zone_Circular:
                    {
                        // The controller's world centre and radius are tested against the zone
                        // centre on the XZ plane, with zone_size.x as the circle's size.
                        return Utils.IsCircularContainCollider2D(Controller.transform.position + Controller.center, Controller.radius, new Vector2(transform.position.x, transform.position.z), zone_size.x);
                    }
                case EZoneShape.Zone_Square:
                    {
                        // The square test also takes the zone's Y rotation.
                        return Utils.IsSquareContainCollider2D(Controller.transform.position + Controller.center, Controller.radius, new Vector2(transform.position.x, transform.position.z), zone_size, transform.rotation.eulerAngles.y);
                    }
            }
        }
        // The result is false when there is no controller or the shape matches neither case.
        return false;

    }
}
