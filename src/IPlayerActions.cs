// GENERATED AUTOMATICALLY FROM 'Assets/PlayerActions.inputactions'

using UnityEngine.Experimental.Input;

/// <summary>
/// Callbacks an input handler implements to receive movement, jump, fire and slow-motion toggle
/// actions with their callback context.
/// </summary>
public interface IPlayerActions
{
    void OnMovement(InputAction.CallbackContext context);
    void OnJump(InputAction.CallbackContext context);
    void OnFire1(InputAction.CallbackContext context);
    void OnToggleSlowMo(InputAction.CallbackContext context);
}
