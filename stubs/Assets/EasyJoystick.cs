// Stand-in for the EasyTouch asset's on-screen joystick: only the member src/ calls. There is no
// touch input here; the joystick keeps whether it is enabled.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public bool enable = true;
}
