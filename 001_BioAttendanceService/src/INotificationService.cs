using System.ServiceModel;

namespace BioAttendanceService
{
    //we only interact with types attribute with DataContract over wcf boundary
    [ServiceContract]
    public interface INotificationService
    {
    }
}
