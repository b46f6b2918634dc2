namespace BRARERIX.Entity.Configuration
{
    /// <summary>
    /// Marks a settings class.
    /// </summary>
    public interface ISettings
    {
    }
}
