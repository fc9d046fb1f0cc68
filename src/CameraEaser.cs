/*
 * Holds two blend durations and writes the chosen one into the Cinemachine brain's default blend
 * time, which the next camera switch uses.
 */
using Cinemachine;
using UnityEngine;

public class CameraEaser : MonoBehaviour
{
    [SerializeField] private CinemachineBrain brain;
    public float EaseTimeRespawn { get; private set; } = 0.25f;
    public float EaseTimeSecret { get; private set; } = 0.75f;

    public void SetEaseTime(float easeTime) => brain.m_DefaultBlend.m_Time = easeTime;
}
