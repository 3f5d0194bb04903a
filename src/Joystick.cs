/*
 * Turns WASD keys, or a touch that begins inside the on-screen pad, into a direction vector, and
 * draws the pad with its knob moved by that vector. Update writes _position in pixels with up as
 * positive y. The position property divides by width, so a held key gives 1 on its axis. A touch
 * is not limited there and can go past 1. OnGUI limits only the drawn knob, to half the pad width.
 * The claimed finger id carries across frames until that touch ends or no touches remain.
 */
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public Texture2D joystick;
    public Texture2D background;
    public Rect rect;
    private Vector3 _position = Vector3.zero;
    /// <summary>
    /// Side length of the pad in pixels, also used as the full deflection for keys and as the
    /// divisor in position.
    /// </summary>
    private float width = 240f * Utils.scaleX;
    private int finger_id = -1;

    public void SetView(bool isView)
    {
        if (isView)
        {
            rect.width = width;
            rect.height = width;
        }
        else
        {
            rect.width = 0;
            rect.height = 0;
        }
    }

    public Vector2 position
    {
        get
        {
            // Example: with D held, _position.x equals width and this returns (1, 0). With width
            // 240, a touch 60 pixels right of the pad centre returns (0.25, 0).
            return (Vector2)_position / width;
        }
    }

    void Start()
    {
        // Places the pad 30 scaled units from the left edge and 40 scaled units above the bottom
        // edge.
        rect = new Rect(30 * Utils.scaleX, Screen.height - width - 40 * Utils.scaleX, width, width);
        if (!joystick) {
            joystick = Resources.Load<Texture2D>("UI/ui_yidong_anniu");
        }
        if (!background) {
            background = Resources.Load<Texture2D>("UI/ui_yidong_dikuang");
        }
      
    }

    void Update()
    {
        // Reset each frame so that released keys give zero. Later checks overwrite earlier ones on
        // the same axis: W with S gives -width on y, and A with D gives +width on x.
        _position = Vector3.zero;
        if (Input.GetKey(KeyCode.W))
        {
            _position.y = width;
        }
        if (Input.GetKey(KeyCode.A))
        {
            _position.x = -width;
        }
        if (Input.GetKey(KeyCode.S))
        {
            _position.y = -width;
        }
        if (Input.GetKey(KeyCode.D))
        {
            _position.x = width;
        }
        if (Control.inputManager.GetTouchCount() > 0)
        {
            // A finger is claimed only when its touch began this frame inside rect, so a drag that
            // starts elsewhere does not steer the pad.
            if (finger_id == -1)
            {
                for (int i = 0; i < Control.inputManager.GetTouchCount(); i++)
                {
                    Vector2 pos = Control.inputManager.GetScaledTouchPos(i);
                    var finger = Control.inputManager.GetTouch(i);
					if (finger.phase == TouchPhase.Began && rect.Contains(pos))
                    {
                        finger_id = finger.fingerId;
                        break;
                    }
                }
            }
        }
        else
        {
            // With no touches, the claim is dropped even if the Ended phase was never seen.
            finger_id = -1;
        }
        if (finger_id != -1)
        {
            for (int i = 0; i < Control.inputManager.GetTouchCount(); i++)
            {
                Touch finger = Control.inputManager.GetTouch(i);
                if (finger.fingerId == finger_id)
                {
					if (finger.phase == TouchPhase.Ended)
                    {
                        _position = Vector3.zero;
                        finger_id = -1;
                    }
                    else
                    {
                        // A claimed touch replaces any keyboard value. y is negated because GUI y
                        // grows downward, so dragging up gives positive y.
                        _position = Control.inputManager.GetScaledTouchPos(finger) - rect.center;
                        _position.y = -_position.y;
                    }
                    break;
                }
            }
        }
    }
    void OnGUI()
    {
        // Draws only in Repaint events and skips layout and input passes.
        if (Event.current.type != EventType.Repaint)
        {
            return;
        }
        GUI.matrix = GUIManager.gui_matrix;
        GUI.DrawTexture(rect, background);
        var pos = (Vector2)_position;
        // Flips y back to GUI space, where down is positive.
        pos.y = -pos.y;
        float r = width * 0.5f;
        // Limits the knob to half the pad width from its rest spot. With width 240, a key offset
        // of 240 is drawn at 120.
        if (pos.sqrMagnitude > r * r)
        {
            pos = pos.normalized * r;
        }
        GUI.DrawTexture(new Rect(rect.x + pos.x, rect.y + pos.y, rect.width, rect.height), joystick);
    }

    public void ResetJoystick()
    {
        _position = Vector3.zero;
        finger_id = -1;
    }
}
