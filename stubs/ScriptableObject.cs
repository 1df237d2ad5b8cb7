/*
 * Stand-in for UnityEngine.ScriptableObject: a data asset that is not part of a scene.
 */
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
