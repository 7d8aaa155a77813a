namespace Items
{
    /// <summary>
    /// An object that carries a descriptor of its item.
    /// </summary>
    public interface Descriptorable<T>
    {
        T GetDescriptor();

        void SetDescriptor(T descriptor);
    }
}
