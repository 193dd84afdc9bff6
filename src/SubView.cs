using UnityEngine;

/// <summary>
/// A part of a view, shown or hidden by it.
/// </summary>
public class SubView : MonoBehaviour
{
    protected virtual void Awake()
    {
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Activates the GameObject first, so that Show runs (and starts its children's coroutines) on
    /// an active object.
    /// </summary>
    public void SetVisible(bool _Visible)
    {
        gameObject.SetActive(true);

        if (_Visible)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }
}
