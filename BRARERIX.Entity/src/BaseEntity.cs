namespace BRARERIX.Entity
{
    /// <summary>
    /// Base class of every entity: the key of its table.
    /// </summary>
    public abstract class BaseEntity<TKey>
    {
        public TKey Id { get; set; }
    }
}
