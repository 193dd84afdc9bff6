/*
 * Base for UI displayers: it tracks whether the displayer is active so subclasses can skip a
 * repeated activation.
 */
using UnityEngine;

public abstract class DataDisplayer : MonoBehaviour
{
    protected bool m_IsActive;

    public abstract void Reset();

    public abstract void Refresh();

    public virtual void Active(bool _IsActive)
    {
        m_IsActive = _IsActive;
    }

    protected bool IsActivationForbidden(bool _IsActive)
    {
        // True only when already active and asked to activate again, so deactivation is never
        // refused.
        return m_IsActive & _IsActive;
    }
}
