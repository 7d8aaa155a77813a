public enum WeaponId
{
    None,
    CannonMarkez1
}
