/*
 * Plays or stops one assigned particle system; Stop also clears the particles of its children.
 */
using UnityEngine;

public class PlayStopParticles : MonoBehaviour
{
    public ParticleSystem m_Particles;
    public void Play()
    {
        m_Particles.Play();
    }

    public void Stop()
    {
        m_Particles.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
    }
}
