namespace ALROREN.Model
{
    /// <summary>
    /// Base of every entity: the int identity key Id that Repositorio&lt;T&gt; reads and writes.
    /// </summary>
    public abstract class BaseModel
    {
        public int Id { get; set; }
    }
}
