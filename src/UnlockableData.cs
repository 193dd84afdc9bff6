/*
 * Holds one unlockable item's goal settings and three persisted values (unlocked flag, progress,
 * novelty flag), each keyed by m_Key plus a suffix. Load must run first, because until it creates
 * those variables every getter returns false or zero and every setter does nothing. Progress
 * unlocks the item at its goal, except for currency items, which unlock only through Buy. Changes
 * are announced through static events shared by every instance.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UnlockableData : ScriptableObject
{

    /// <summary>
    /// Static, so one subscriber list serves all items; raised only when a Novelty value actually
    /// changes.
    /// </summary>
    public static OnItemNoveltyChangedEvent OnItemNoveltyChanged;
    public delegate void OnItemNoveltyChangedEvent();
    public static OnDataUnlockedEvent OnDataUnlocked;
    public delegate void OnDataUnlockedEvent(UnlockableData _Data);

    /// <summary>
    /// Appended to m_Key to form storage keys: with m_Key "hat", the unlocked flag is stored under
    /// "hat_u".
    /// </summary>
    public const string c_UnlockedKeySuffix = "_u";
    public const string c_ProgressKeySuffix = "_p";
    public const string c_NoveltyKeySuffix = "_n";

    [MultilineAttribute] public string m_UnlockDescription;
    public float m_UnlockingGoal;
    public EUnlockingMethod m_UnlockingMethod;
    public EUnlockingTimeframe m_UnlockingTimeframe;
    public string m_Key;
    public bool m_UnlockedByDefault;
    public int m_Order;
    public int m_Ponderation;

    public PersistentVariable<bool> m_Unlocked;
    public PersistentVariable<float> m_UnlockingProgression;
    public PersistentVariable<bool> m_UnlockedNovelty;

    public bool Unlocked
    {
        get { return m_Unlocked != null && m_Unlocked.Value; }
        set 
        {
            // Writing the current value again is ignored, so no event fires. Unlocking sets
            // Novelty first, so OnItemNoveltyChanged is raised before OnDataUnlocked; locking
            // leaves Novelty unchanged.
            if (m_Unlocked != null && m_Unlocked.Value != value)
            {
                m_Unlocked.Value = value; 
                if (value)
                    Novelty = true;

                if (OnDataUnlocked != null)
                    OnDataUnlocked(this);
            }

        }
    }


    public float Progress
    {
        get { return m_UnlockingProgression != null ? m_UnlockingProgression.Value : 0; }
        set
        {
            if (m_UnlockingProgression != null)
            {
                m_UnlockingProgression.Value = value;

                // With a goal of 10, setting progress to 10 unlocks the item, while a currency
                // item stays locked at any progress. Progress above the goal is still stored.
                if (m_UnlockingProgression.Value >= m_UnlockingGoal - Mathf.Epsilon && m_UnlockingMethod != EUnlockingMethod.CURRENCY)
                {
                    Unlocked = true;
                }
            }
        }
    }

    public int ID { get; private set; }

    public void SetID(int _ID)
    {
        ID = _ID;
    }

    /// <summary>
    /// Unlock the item if payed with currecny
    /// </summary>
    public void Buy()
    {
        if (m_UnlockingMethod == EUnlockingMethod.CURRENCY)
        {
            Unlocked = true;
        }
    }

    /// <summary>
    /// Force unlocking the current item.
    /// Triggers OnDataUnlocked event.
    /// </summary>
    public void Unlock()
    {
        Unlocked = true;
    }

    /// <summary>
    /// Force locking the current item.
    /// </summary>
    public void Lock()
    {
        Unlocked = false;
    }

    public bool Novelty
    {
        get { return m_UnlockedNovelty != null ? m_UnlockedNovelty.Value : false; }
        set 
        { 
            if (m_UnlockedNovelty != null && m_UnlockedNovelty.Value != value)
            {
                m_UnlockedNovelty.Value = value; 
                if (OnItemNoveltyChanged != null)
                    OnItemNoveltyChanged(); 
            }
        }
    }

    public virtual void Load()
    {
        // An existing variable keeps its stored value, except that default-unlocked items are
        // forced back to unlocked on each Load.
        if (m_Unlocked == null)
        {
            m_Unlocked = new PersistentVariable<bool>(m_Key + c_UnlockedKeySuffix, m_UnlockedByDefault);
        }
        else if (m_UnlockedByDefault)
        {
            m_Unlocked.Value = true;
        }

        if (m_UnlockingProgression == null)
        {
            m_UnlockingProgression = new PersistentVariable<float>(m_Key + c_ProgressKeySuffix, 0);
        }

        if (m_UnlockedNovelty == null)
        {
            m_UnlockedNovelty = new PersistentVariable<bool>(m_Key + c_NoveltyKeySuffix, false);
        }
    }

    public virtual void Show(Image _Icon) { }

    /// <summary>
    /// Clears the saved progression and unlocked state of the item.
    /// </summary>
    [ContextMenu("Clear Progress")]
    public void ClearProgress()
    {
        // Uses the Unlocked setter, so restoring an unlocked state raises its events. Load must
        // have run first, since progress is written directly.
        Unlocked = m_UnlockedByDefault;
        m_UnlockingProgression.Value = 0;
    }

    /// <summary>
    /// Clears all saved player preferences.
    /// </summary>
    [ContextMenu("Clear ALL DATA !!!!!")]
    public void ClearPlayerPrefs()
    {
        // Deletes every PlayerPrefs entry, not only this item's keys.
        PlayerPrefs.DeleteAll();
    }

    public string SetDescription() {
        // Returns challenge text built from method, timeframe and goal.
        return RunTimeLocalization.GetChallenge(m_UnlockingMethod, m_UnlockingTimeframe, m_UnlockingGoal);
    }
}
