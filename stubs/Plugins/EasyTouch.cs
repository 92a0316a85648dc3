// Stand-in for EasyTouch's virtual joystick: the host holds it with Hold(axis) ("stick X Y"); while
// held, each frame raises On_JoystickMove, with On_JoystickMoveStart before and On_JoystickMoveEnd
// after.
using UnityEngine;

public class MovingJoystick
{
    public string joystickName;
    public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour
{
    public delegate void JoystickMoveHandler(MovingJoystick move);
    public delegate void JoystickMoveEndHandler(MovingJoystick move);
    public delegate void JoystickMoveStartHandler(MovingJoystick move);
    public static event JoystickMoveHandler On_JoystickMove;
    public static event JoystickMoveEndHandler On_JoystickMoveEnd;
    public static event JoystickMoveStartHandler On_JoystickMoveStart;

    static Vector2 axis;
    public string joystickName = "MoveJoystick";
    bool moving;

    /// <summary>The host's stick: a zero axis lets go.</summary>
    public static void Hold(Vector2 value) => axis = value.magnitude > 1f ? value.normalized : value;

    void Update()
    {
        var move = new MovingJoystick { joystickName = joystickName, joystickAxis = axis };
        if (axis != Vector2.zero)
        {
            if (!moving) { moving = true; On_JoystickMoveStart?.Invoke(move); }
            On_JoystickMove?.Invoke(move);
        }
        else if (moving)
        {
            moving = false;
            On_JoystickMoveEnd?.Invoke(move);
        }
    }
}
