namespace Items
{
    public interface Named
    {
        string Name { get; }
    }
}
