/*
 * Bundles a skin controller and a celebration into one value for passing together.
 */
using UnityEngine;

public struct Puppet
{
    public PlayerSkinController SkinController;
    public Celebration Celebration;

    public Puppet(PlayerSkinController _SkinController, Celebration _Celebration)
    {
        SkinController = _SkinController;
        Celebration = _Celebration;
    }
}
