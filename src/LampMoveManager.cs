using UnityEngine;

public class LampMoveManager : MonoBehaviour
{
	// Whether the joystick moves the lamp.
	public bool JoystickIng = true;
}
