/*
 * Defines fixed weapon-type instances, each recording its component class; the private constructor
 * limits them to those declared here.
 */
using System;
using Items.Weapons.Cannon;

public sealed class WeaponType
{
    public static readonly WeaponType Cannon = new WeaponType(typeof(BasicCannon));

    private WeaponType(Type monoClass)
    {
        MonoClass = monoClass;
    }

    public Type MonoClass { get; private set; }
}
