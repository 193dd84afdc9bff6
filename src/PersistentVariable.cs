using UnityEngine;

/// <summary>
/// A value kept in PlayerPrefs under its key (int, float, bool or string). It is read once when
/// created and cached; every set writes it back.
/// </summary>
public class PersistentVariable<T>
{
    private readonly string m_Key;
    private T m_Value;

    public PersistentVariable(string _Key, T _DefaultValue)
    {
        m_Key = _Key;
        m_Value = Load(_DefaultValue);
    }

    public T Value
    {
        get { return m_Value; }
        set
        {
            m_Value = value;
            Save();
        }
    }

    private T Load(T _DefaultValue)
    {
        object value = _DefaultValue;
        switch (value)
        {
            case int i: value = PlayerPrefs.GetInt(m_Key, i); break;
            case float f: value = PlayerPrefs.GetFloat(m_Key, f); break;
            case bool b: value = PlayerPrefs.GetInt(m_Key, b ? 1 : 0) != 0; break;
            case string s: value = PlayerPrefs.GetString(m_Key, s); break;
        }
        return (T)value;
    }

    private void Save()
    {
        switch (m_Value)
        {
            case int i: PlayerPrefs.SetInt(m_Key, i); break;
            case float f: PlayerPrefs.SetFloat(m_Key, f); break;
            case bool b: PlayerPrefs.SetInt(m_Key, b ? 1 : 0); break;
            case string s: PlayerPrefs.SetString(m_Key, s); break;
        }
        PlayerPrefs.Save();
    }
}
