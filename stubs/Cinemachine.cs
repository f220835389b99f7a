// Stands in for the Cinemachine package: virtual cameras that hold their settings for the host to show,
// with no camera rig behind them.
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float FieldOfView;
    }

    public struct AxisState
    {
        public float Value;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int Priority = 10;
    }

    public class CinemachineFreeLook : MonoBehaviour
    {
        public LensSettings m_Lens;
        public AxisState m_XAxis, m_YAxis;
        public Orbit[] m_Orbits = new Orbit[3];

        public struct Orbit
        {
            public float m_Height, m_Radius;
            public Orbit(float h, float r) => (m_Height, m_Radius) = (h, r);
        }
    }
}
