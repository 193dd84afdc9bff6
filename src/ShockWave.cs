/*
 * Applies a one-shot radial knockback around a player as soon as it is constructed. It gathers
 * nearby players outside the owner's team, bumps them away from the owner with the given strength,
 * and plays the matching effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShockWave
{
    private float m_Radius;
    private float m_Strength;
    private Player m_Player;

    public ShockWave(Player _Player, float _Radius = 60, float _Strength = 70)
    {
        m_Player = _Player;
        m_Radius = _Radius;
        m_Strength = _Strength;

        Activate();
    }

    public void Activate()
    {
        // Haptics fire only for a human owner with vibration enabled in the user settings.
        if (SingletonMB<UserInfo>.Instance.IsVibration && m_Player.PlayerType == PlayerType.Human)
            HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Heavy);

        // The search receives the squared radius: 3600 for the default of 60.
        float _Range = Mathf.Pow(m_Radius, 2);
        List<Player> _BumpedPlayers = BehaviourMethods.GetPlayersWithinDistanceFromTarget(m_Player.transform, _Range, m_Player.transform);
        _BumpedPlayers = BehaviourMethods.RemovePlayersFromTeam(m_Player.Team, _BumpedPlayers);

        SingletonMB<PlayerManager>.Instance.BumpPlayersAwayFromTarget(_BumpedPlayers, m_Player.transform, m_Strength);
        SingletonMB<FXManager>.Instance.ShockWave(m_Player.transform, m_Radius, m_Player.PlayerType);
    }
}
