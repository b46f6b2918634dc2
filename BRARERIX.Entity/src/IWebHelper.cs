namespace BRARERIX.Entity
{
    /// <summary>
    /// Facts of the current web request.
    /// </summary>
    public interface IWebHelper
    {
        string GetCurrentIpAddress();
        string GetThisPageUrl(bool includeQueryString);
        string GetUrlReferrer();
    }
}
