/*
 * Holds one BehaviourState per BState key plus the currently active one. The constructor fills the
 * map with a StandBy entry and null slots. Initialize must run before any other entry is used: it
 * builds them for one player, with ally and opponent lists from PlayerManager, and then gives the
 * ally list to every state in the map. Setting State raises OnStateChanged whenever the instance
 * changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System.Linq;
public class BehaviourStateFSM 
{
    public Dictionary<BState, BehaviourState> States;
    public UnityAction<BehaviourState> OnStateChanged;

    private BehaviourState m_CurrentState;

    public void Initialize (Player _Player, BehaviourCaracsData _CaracsData)
    {
        PlayerManager playerManager = SingletonMB<PlayerManager>.Instance;
        List<Player> ally = playerManager.GetPlayersFrom(_Player.Team);
        // Any team other than A, Neutral included, gets team A as its opponents.
        List<Player> opponent = playerManager.GetPlayersFrom(_Player.Team == Team.A ? Team.B : Team.A);
        States[BState.BumpNearestToBall] = new BumpNearestToBall(_Player, opponent, _CaracsData.m_BumpNearestToBall);
        States[BState.PredictRushBallHolder] = new PredictRushBallHolder(_Player, _CaracsData.m_PredictRushBallHolder);
        States[BState.DodgeNearestToSelf] = new DodgeNearestToSelf(_Player, _CaracsData.m_DodgeNearestToSelf);
        States[BState.StraightToBall] = new StraightToBall(_Player, _CaracsData.m_StraightToBall);
        States[BState.StraightToTouchdown] = new StraightToTouchdown(_Player);
        States[BState.DefendTouchDown] = new DefendTouchDown(_Player, _CaracsData.m_DefendTouchDown);
        States[BState.DefendBallHolder] = new DefendBallHolder(_Player);
        States[BState.OrbitingBallHolder] = new OrbitBallHolder(_Player, opponent);
        States[BState.StraightForwardAndDodge] = new StraightForwardAndDodgeNearest(_Player, playerManager.User, _CaracsData.m_DodgeNearestToSelf);

        // The loop also reaches the StandBy entry created in the constructor, so every stored
        // state shares the same ally list.
        for (int i = 0; i < States.Count; i++)
        {
            States.ElementAt(i).Value.SetAllyPlayers(ally);
        }
    }

    public BehaviourStateFSM ()
    {
        States = new()
        {
            {BState.StandBy, new StandBy()},
            {BState.BumpNearestToBall, null},
            {BState.PredictRushBallHolder, null},
            {BState.DodgeNearestToSelf, null},
            {BState.StraightToTouchdown, null},
            {BState.StraightToBall, null},
            {BState.DefendTouchDown, null},
            {BState.DefendBallHolder, null },
            {BState.OrbitingBallHolder, null },
            {BState.StraightForwardAndDodge, null }
        };
        // An empty handler keeps Invoke from failing when nothing has subscribed.
        OnStateChanged = delegate (BehaviourState _MoveState) { };
        m_CurrentState = new StandBy();
    }

    public BehaviourState State
    {
        get => m_CurrentState;

        set
        {
            // This compares references. Listeners run before the assignment, so reading State
            // inside a handler still returns the previous state.
            if (value != m_CurrentState)
            {
                OnStateChanged.Invoke(value);
            }
            m_CurrentState = value;
        }
    }
}
