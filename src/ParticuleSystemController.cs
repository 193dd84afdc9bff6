/*
 * Collects every ParticleSystem on this object and its children in Awake, replacing the serialized
 * array. It stops and clears them all whenever FSMManager reports a phase change, and Play
 * restarts them.
 */
using UnityEngine;

public class ParticuleSystemController : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem[] particules;

    void Awake ()
    {
        particules = GetComponentsInChildren<ParticleSystem> ();

        SingletonMB<FSMManager>.Instance.onGamePhaseChanged += OnGamePhaseChanged;
    }

    void OnDestroy ()
    {
        // Unsubscribes only while the FSMManager singleton still exists.
        if ( SingletonMB<FSMManager>.Instance != null )
        {
            SingletonMB<FSMManager>.Instance.onGamePhaseChanged -= OnGamePhaseChanged;
        }
    }

    void OnGamePhaseChanged( GamePhase _GamePhase )
    {
        Stop();
    }

    [ContextMenu( "Play" )]
    public void Play ()
    {
        for ( int i = 0; i < particules.Length; ++i )
        {
            particules[i].Play();
        }
    }

    public void Stop ()
    {
        for ( int i = 0; i < particules.Length; ++i )
        {
            particules[i].Stop( true, ParticleSystemStopBehavior.StopEmittingAndClear );
        }
    }
}
