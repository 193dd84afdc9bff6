/*
 * Holds a speed boost for one physic body: when Active is called on an enabled booster, it sets
 * the body's speed to a fixed boost value and raises OnBoosterActivated.
 */
using UnityEngine;
using UnityEngine.Events;

public class Booster
{
    public bool IsActive
    {
        get
        {
            return m_IsActive;
        }
        set
        {
            m_IsActive = value;
        }
    }

    public PlayerType PlayerType
    {
        get
        {
            return m_PlayerType;
        }
        set
        {
            m_PlayerType = value;
        }
    }

    private PlayerType m_PlayerType;
    private PhysicBody m_PhysicBody;

    private bool m_IsActive;
    private float m_BoostSpeed;

    public UnityAction OnBoosterActivated = () => { };

    public Booster(PhysicBody _PhysicBody, float _BoostSpeed, bool _IsActive)
    {
        // The player type is read once from the body's player here and only changes if the
        // property is set later.
        PlayerType = _PhysicBody.Player.PlayerType;
        m_PhysicBody = _PhysicBody;
        m_BoostSpeed = _BoostSpeed;
        IsActive = _IsActive;
    }

    public void Active()
    {
        // A disabled booster neither changes speed nor raises the event.
        if (!IsActive)
            return;
        // The boost replaces the current speed rather than adding to it.
        m_PhysicBody.Speed = m_BoostSpeed;

        OnBoosterActivated.Invoke();
    }
}
