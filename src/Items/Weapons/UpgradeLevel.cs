namespace Items.Weapons
{
    public enum UpgradeLevel
    {
        Level0,
        Level2,
        Level3,
        Level4
    }
}
