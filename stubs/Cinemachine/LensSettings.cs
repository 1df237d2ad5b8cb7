/*
 * Stand-in for Cinemachine's LensSettings: the lens size a virtual camera asks for.
 */
namespace Cinemachine
{
    public struct LensSettings
    {
        public float OrthographicSize;
    }
}
