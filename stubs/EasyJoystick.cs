// Stands in for the EasyJoystick touch-joystick asset: the touch input, here the host, sets JoystickAxis.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public Vector2 JoystickAxis;
}
