/*
 * Declares a single dropout query that takes an array of round ids and returns a string.
 */
namespace BRARERIX.Service.Analytics
{
    public interface IDropoutAnalyticsService
    {
        string TraineeDropout(int[] RoundId);
    }
}
