/*
 * Stand-in for UnityEngine.AnimationCurve: keys joined by straight lines, flat past both ends.
 */
namespace UnityEngine
{
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            for (int i = 0; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    return i == 0 ? keys[0].value : Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
