/*
 * Base for AI movement states: subclasses turn the scene into a 2D move direction, and
 * DefineBehaviourState picks a state key from ball possession.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BehaviourState
{
    protected List<Player> m_AllyPlayers;

    public void SetAllyPlayers (List<Player> _AllyPlayers)
    {
        m_AllyPlayers = _AllyPlayers;
    }

    /// <summary>
    /// A neutral ball is checked first; otherwise the carrier's teammates get the support key, the
    /// carrier gets the holder key, and everyone else gets the defence key.
    /// </summary>
    public BState DefineBehaviourState (Team _PlayerTeam, Team _BallTeam, bool _IsHolder, BehaviourData _Data)
    {
        if(_BallTeam == Team.Neutral)
        {
            return _Data.m_NeutralBehaviour;
        }

        if (_BallTeam == _PlayerTeam)
        {
            if(!_IsHolder)
                return _Data.m_SupportHolderBehaviour;

            return _Data.m_BallHolderBehaviour;
        }

        return _Data.m_DefenceBehaviour;
    }

    public abstract Vector2 DefineDirection();
}
