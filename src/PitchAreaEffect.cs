/*
 * Turns trigger events from its BoxCollider into enter, stay and exit hooks. Each hook fires only
 * for colliders whose own GameObject has a Player component, and subclasses override just the
 * hooks they need.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PitchAreaEffect : LevelDesignElement
{

    private void OnTriggerEnter(Collider _Other)
    {
        // A Player component on a child of the entering object is not found, since only the
        // entering object itself is searched.
        Player _Player = _Other.gameObject.GetComponent<Player>();
        if (_Player)
            OnEnterArea(_Player);
    }

    private void OnTriggerStay(Collider _Other)
    {
        Player _Player = _Other.gameObject.GetComponent<Player>();
        if (_Player)
            OnStayArea(_Player);
    }

    private void OnTriggerExit(Collider _Other)
    {
        Player _Player = _Other.gameObject.GetComponent<Player>();
        if (_Player)
            OnExitArea(_Player);
    }

    protected virtual void OnEnterArea(Player _Player)
    {

    }

    protected virtual void OnStayArea(Player _Player)
    {

    }

    protected virtual void OnExitArea(Player _Player)
    {

    }
}
