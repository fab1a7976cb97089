using UnityEngine;

/// <summary>
/// The player's current action, set by the joystick (the host's input).
/// </summary>
public class CRJoyStickController : MonoBehaviour {

	public playerActionState actionState = playerActionState.idle;
}
