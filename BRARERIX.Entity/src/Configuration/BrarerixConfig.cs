namespace BRARERIX.Entity.Configuration
{
    /// <summary>
    /// Configuration handed to the engine and to every dependency registrar.
    /// </summary>
    public class BrarerixConfig
    {
    }
}
