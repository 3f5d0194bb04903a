/*
 * Announces entry into a map region for the local player. Each physics step in which a local
 * player unit exists, FixedUpdate tests that unit's CharacterController against the region's
 * circle or square on the xz plane. The first step that finds it inside shows a 3-second tip and
 * posts a local chat line with the region name. is_already_in then suppresses repeats until the
 * player leaves. region_size starts at (1,1) and region_shape at its enum default until
 * SetShapeSize sets them.
 */
using UnityEngine;
using ComponentEngine;
public class RegionState : MonoBehaviour
{
    public FieldArea region_info;

    bool is_already_in = false;
    EZoneShape region_shape;
    Vector2 region_size = Vector3.one;

    void FixedUpdate()
    {
        if (!DomeSceneCore.Instance.LocalPlayerUnit) return;

        if (is_already_in)
        {
            if (!IsInPlayerSafeZone())
            {
                is_already_in = false;
            }
        }
        else
        {
            if (IsInPlayerSafeZone())
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(3f, string.Format(S._("您已进入{0}"), region_info.name), false));
                ChatSystemManager.HandleLoaclMessage(string.Format(S._("您已进入{0}"), region_info.name), ChatMessageChannel.SAFE_REGION, 0);
                is_already_in = true;
            }
        }
    }

    public void SetShapeSize(EZoneShape shape, Vector2 size)
    {
        region_shape = shape;
        region_size = size;
    }

    public bool IsInPlayerSafeZone()
    {
        CharacterController controller = DomeSceneCore.Instance.LocalPlayerUnit.Controller;

        if (controller)
        {
            // The capsule is tested from its centre with its radius. A circle uses region_size.x;
            // a square uses both sizes and the region's yaw. Any other shape, or a missing
            // controller, counts as outside.
            switch (region_shape)
            {
                case EZoneShape.Zone_Circular:
                    return Utils.IsCircularContainCollider2D(controller.transform.position + controller.center, controller.radius, new Vector2(transform.position.x, transform.position.z), region_size.x);
                case EZoneShape.Zone_Square:
                    return Utils.IsSquareContainCollider2D(controller.transform.position + controller.center, controller.radius, new Vector2(transform.position.x, transform.position.z), region_size, transform.rotation.eulerAngles.y);
            }
        }
        return false;
    }
}
