/*
 * Handles a player entering the obstacle's trigger: it moves them 10 units toward x = 0 and starts
 * a bump opposite to their current direction.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Obstacle : PitchAreaEffect
{
    protected override void OnEnterArea(Player _Player)
    {
        Vector3 _Position;
        switch (_Player.PlayerType)
        {
            // Humans get a milder reaction, with speed 30, bump speed 50 and the Bumped state
            // instead of a ragdoll.
            case PlayerType.Human:
                _Position = _Player.transform.position;
                // For example, x = 4 becomes -6, and x = -3 or x = 0 becomes 7.
                _Position.x += _Position.x > 0 ? -10 : 10;
                _Player.transform.position = _Position;
                _Player.m_MoveSystem.m_PhysicBody.Speed = 30;
                _Player.m_MoveSystem.m_PhysicBody.BumpDirection = -_Player.m_MoveSystem.m_PhysicBody.Direction;
                _Player.m_MoveSystem.m_PhysicBody.BumpSpeed = 50;
                _Player.State = MoveState.Bumped;
                break;
            // Non-human players, including any type not listed, are slowed to 10 and thrown into
            // the ragdoll state at bump speed 100.
            case PlayerType.IA:
            default:
                _Position = _Player.transform.position;
                _Position.x += _Position.x > 0 ? -10 : 10;
                _Player.transform.position = _Position;
                _Player.m_MoveSystem.m_PhysicBody.Speed = 10;
                _Player.m_MoveSystem.m_PhysicBody.BumpDirection = -_Player.m_MoveSystem.m_PhysicBody.Direction;
                _Player.m_MoveSystem.m_PhysicBody.BumpSpeed = 100;
                _Player.State = MoveState.Ragdoll;
                break;
        }
    }
}
