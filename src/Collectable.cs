/*
 * A pickup base whose collection raises one static event shared by every collectable, carrying the
 * item and the collecting player.
 */
using UnityEngine;
using UnityEngine.Events;

public class Collectable : MonoBehaviour
{
    public static UnityAction<Collectable, Player> OnCollectableCollect = (Collectable _Collectable, Player _Player) => { Debug.Log($"{_Collectable} +1"); };

    public virtual void Collect(Player _Player)
    {
        OnCollectableCollect.Invoke(this, _Player);
    }
}
