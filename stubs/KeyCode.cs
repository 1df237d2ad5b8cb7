/*
 * Stand-in for UnityEngine.KeyCode: the keys and mouse buttons the game and its input asset use.
 */
namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Space,
        Escape,
        Alpha1,
        Alpha2,
        Alpha3,
        A,
        D,
        S,
        W,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        Mouse0,
        Mouse1
    }
}
