/*
 * Speed-up pad that re-activates a player's bump booster on every trigger-stay callback while they
 * remain inside.
 */
using UnityEngine;

public class SpeedUp : PitchAreaEffect
{
    [SerializeField]
    private ParticleSystem m_FeedBackActiveSpeedUp;

    protected override void OnStayArea(Player _Player)
    {
        _Player.m_MoveSystem.m_BumpBooster.Active();
    }

    protected override void OnEnterArea(Player _Player)
    {
        // Feedback plays only if the booster is already active on entry, since the pad itself
        // activates it in the stay hook.
        if (_Player.m_MoveSystem.m_BumpBooster.IsActive)
            DisplayActiveSpeedUp(_Player);
    }

    private void DisplayActiveSpeedUp(Player _Player)
    {
        m_FeedBackActiveSpeedUp.Play();

        if (_Player.PlayerType == PlayerType.Human)
            HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Medium);
    }
}
