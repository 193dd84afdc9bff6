/*
 * A collectable that raises the shared collect event and then destroys its own game object.
 */
using UnityEngine;

public class Diamond : Collectable
{
    public override void Collect(Player _Player)
    {
        base.Collect(_Player);
        Destroy(gameObject);
    }
}
