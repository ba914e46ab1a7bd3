/*
 * Draws and drives an on-screen joystick with IMGUI. Control.Update calls UpdateC, which reads the
 * primary mouse or touch: a press centres the joystick area on the pointer, a drag moves the
 * stick, and a release zeroes it. The stick's offset becomes speed, each axis clamped to -1..1.
 * Char_TP reads it through the static JoyXY, which returns zero after Off. joy is assigned in
 * Start, so the static members depend on that having run.
 */
using UnityEngine;

public class JoystickTest : MonoBehaviour
{
    public Texture areaJ;
    public Texture stickJ;
    public bool show;
    public float radius;
    Rect rectArea;
    Rect rectStick;
    Vector2 centr;
    Vector2 tempStickPos;
    Vector2 speed;
    public static JoystickTest joy;
    public string coord = string.Empty;
    public bool joyActive = true;

    void Start()
    {
        joy = this;

        enabled = true;

        // Sizes come from the screen height: at 1080 the area is 270 px, the stick 135 px and the
        // radius 135.
        rectArea = new Rect(0, 0, Screen.height / 4, Screen.height / 4);
        rectStick = new Rect(0, 0, Screen.height / 8, Screen.height / 8);
        radius = Screen.height / 8;
    }

    void OnGUI()
    {
        if (show && joyActive)
        {
            GUI.DrawTexture(rectArea, areaJ);
            GUI.DrawTexture(rectStick, stickJ);
        }
    }

    public static Vector2 JoyXY()
    {
        if (joy.joyActive)
        {
            return joy.speed;
        }
        return new Vector2(0, 0);
    }

    public static JoystickTest Off()
    {
        joy.joyActive = false;
        return joy;
    }

    public static void On()
    {
        joy.joyActive = true;
    }

    public void UpdateC()
    {
        if (Input.GetMouseButtonDown(0))
        {
            float posX = Input.mousePosition.x;
            // GUI rectangles measure y from the top, so the press y is flipped for them; centr
            // keeps the unflipped y, which is why the y math below adds where x subtracts.
            float posY = Screen.height - Input.mousePosition.y;
            rectArea.x = posX - radius;
            rectArea.y = posY - radius;
            // The area is 2 × radius wide and the stick is radius wide, so a radius/2 offset
            // centres the stick.
            rectStick.x = rectArea.x + radius / 2;
            rectStick.y = rectArea.y + radius / 2;
            tempStickPos.x = rectStick.x;
            tempStickPos.y = rectStick.y;
            centr.x = posX;
            centr.y = Input.mousePosition.y;
            show = true;
        }

        if (Input.GetMouseButton(0))
        {
            Vector2 tempRectPos;
            tempRectPos.x = tempStickPos.x - (centr.x - Input.mousePosition.x);
            tempRectPos.y = tempStickPos.y + (centr.y - Input.mousePosition.y);

            // Speed uses rectStick as the previous frame left it, before it moves below. A stick
            // 67.5 px right of rest with radius 135 gives speed.x 0.5; moving the stick up gives a
            // positive y.
            speed.x = (tempStickPos.x - rectStick.x) / -radius;
            speed.y = (tempStickPos.y - rectStick.y) / radius;

            if (speed.x < -1f)
            {
                speed.x = -1;
            }
            if (speed.x > 1f)
            {
                speed.x = 1;
            }
            if (speed.y < -1f)
            {
                speed.y = -1;
            }
            if (speed.y > 1f)
            {
                speed.y = 1;
            }

            // Past the radius, the stick is pinned to the circle's edge in the drag direction;
            // inside it, the stick follows the pointer.
            var distance = Vector2.Distance(centr, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            if (distance > radius)
            {
                Vector2 direction = ((centr - new Vector2(Input.mousePosition.x, Input.mousePosition.y))).normalized *
                                    radius;
                rectStick.x = tempStickPos.x - direction.x;
                rectStick.y = tempStickPos.y + direction.y;
            }
            else
            {
                rectStick.x = tempRectPos.x;
                rectStick.y = tempRectPos.y;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            speed = Vector2.zero;
            show = false;
        }
    }
}
