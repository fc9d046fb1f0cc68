// Stand-in for Cinemachine, Unity's camera package, which no registry here serves. Plain state that
// the game's scripts and the host set and read; no camera logic.
using System.Collections.Generic;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow;
        public int Priority;

        [SerializeField] private List<CinemachineComponentBase> components = new List<CinemachineComponentBase>();

        /// <summary>
        /// Places the camera at once.
        /// </summary>
        public void ForceCameraPosition(Vector3 pos, Quaternion rot)
        {
            transform.position = pos;
            transform.rotation = rot;
        }

        /// <summary>
        /// The camera's first component of that type, or null.
        /// </summary>
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            foreach (CinemachineComponentBase component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }

            return null;
        }

        public T AddCinemachineComponent<T>() where T : CinemachineComponentBase, new()
        {
            T component = new T();
            components.Add(component);
            return component;
        }
    }

    [System.Serializable]
    public abstract class CinemachineComponentBase
    {
    }

    /// <summary>
    /// Camera shake noise; the gain is its strength.
    /// </summary>
    [System.Serializable]
    public class CinemachineBasicMultiChannelPerlin : CinemachineComponentBase
    {
        public float m_AmplitudeGain;
    }

    public class CinemachineBrain : MonoBehaviour
    {
        public CinemachineBlendDefinition m_DefaultBlend;
    }

    /// <summary>
    /// How long the brain blends from one camera to the next.
    /// </summary>
    [System.Serializable]
    public struct CinemachineBlendDefinition
    {
        public float m_Time;
    }
}
