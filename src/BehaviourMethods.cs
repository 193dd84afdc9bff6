using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared steps of the AI states. Directions are unit vectors on the ground plane, with world x
/// as x and world z as y; distances compared are squared.
/// </summary>
public static class BehaviourMethods
{
    public static Player GetNearestFromTarget(List<Player> _Players, Transform _Target)
    {
        Player nearest = null;
        float nearestSqrDistance = float.MaxValue;

        for (int i = 0; i < _Players.Count; i++)
        {
            float sqrDistance = _Players[i].SqrDistanceFrom(_Target);
            if (sqrDistance < nearestSqrDistance)
            {
                nearest = _Players[i];
                nearestSqrDistance = sqrDistance;
            }
        }

        return nearest;
    }

    /// <summary>
    /// Away from the allies closer than Constants.MoveSystem.c_SqrDistanceSeparation (squared);
    /// zero when none is.
    /// </summary>
    public static Vector2 SeparationDirection(Player _Player)
    {
        Vector3 separation = Vector3.zero;
        List<Player> allies = SingletonMB<PlayerManager>.Instance.GetPlayersFrom(_Player.Team);

        for (int i = 0; i < allies.Count; i++)
        {
            if (allies[i] != _Player && _Player.SqrDistanceFrom(allies[i].transform) < Constants.MoveSystem.c_SqrDistanceSeparation)
            {
                separation += _Player.transform.position - allies[i].transform.position;
            }
        }

        return ToDirection(separation);
    }

    public static Vector2 AverageDirection(Vector2 _First, Vector2 _Second)
    {
        return (_First + _Second).normalized;
    }

    public static Vector2 PlayerMoveTowardsTarget(Player _Player, Transform _Target)
    {
        return PlayerMoveTowardsTarget(_Player, _Target.position);
    }

    public static Vector2 PlayerMoveTowardsTarget(Player _Player, Vector3 _Target)
    {
        return ToDirection(_Target - _Player.transform.position);
    }

    public static Vector2 PlayerAvoidTarget(Player _Player, Vector3 _Target)
    {
        return -PlayerMoveTowardsTarget(_Player, _Target);
    }

    /// <summary>
    /// Every player within the squared distance of the target, except the one on _Excluded.
    /// </summary>
    public static List<Player> GetPlayersWithinDistanceFromTarget(Transform _Target, float _SqrDistance, Transform _Excluded)
    {
        return SingletonMB<PlayerManager>.Instance.GetPlayers().FindAll(x => x.transform != _Excluded && x.SqrDistanceFrom(_Target) <= _SqrDistance);
    }

    public static List<Player> GetOpponentsWithinDistanceFromTarget(Player _Target, float _SqrDistance)
    {
        return RemovePlayersFromTeam(_Target.Team, GetPlayersWithinDistanceFromTarget(_Target.transform, _SqrDistance, _Target.transform));
    }

    /// <summary>
    /// Removes them from the given list, which is returned.
    /// </summary>
    public static List<Player> RemovePlayersFromTeam(Team _Team, List<Player> _Players)
    {
        _Players.RemoveAll(x => x.Team == _Team);
        return _Players;
    }

    /// <summary>
    /// The ones ahead of the player, on the side it faces.
    /// </summary>
    public static List<Player> FilterFrontOpponents(List<Player> _Opponents, Player _Player)
    {
        return _Opponents.FindAll(x => Vector3.Dot(_Player.transform.forward, x.transform.position - _Player.transform.position) > 0f);
    }

    /// <summary>
    /// A point Constants.MoveSystem.c_TouchDownOffset past the goal line the player's team attacks,
    /// straight ahead of the player.
    /// </summary>
    public static Vector3 GetNearestTouchdownPosition(Player _Player, Ball _Ball)
    {
        float goalLine = _Ball.m_PitchSizeZ + Constants.MoveSystem.c_TouchDownOffset;
        return new Vector3(_Player.transform.position.x, 0f, _Player.Team == Team.A ? goalLine : -goalLine);
    }

    private static Vector2 ToDirection(Vector3 _Vector)
    {
        return new Vector2(_Vector.x, _Vector.z).normalized;
    }
}
