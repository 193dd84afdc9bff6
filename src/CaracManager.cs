/*
 * Holds two characteristic sets, defence and attack, keeping the given arrays without copying.
 */
using UnityEngine;

public class CaracManager
{
    Carac[] m_DefCaracs;
    Carac[] m_AtkCaracs;

    public CaracManager(Carac[] _DefCaracs, Carac[] _AtkCaracs)
    {
        m_DefCaracs = _DefCaracs;
        m_AtkCaracs = _AtkCaracs;
    }
}
