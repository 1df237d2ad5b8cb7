/*
 * Stand-in for the experimental Input System's InputActionPhase.
 */
namespace UnityEngine.Experimental.Input
{
    public enum InputActionPhase
    {
        Disabled,
        Waiting,
        Started,
        Performed,
        Cancelled
    }
}
