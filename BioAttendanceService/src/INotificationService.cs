using System.ServiceModel;

namespace BioAttendanceService
{
    //we only interact with types attribute with DataContract over wcf boundary
    /// <summary>
    /// Both alerts take no input and report success as a boolean.
    /// </summary>
    [ServiceContract]
    public interface INotificationService
    {
        [OperationContract]
        bool RetainedInvoiceAlert();

        [OperationContract]
        bool RetainedInvoiceClosureAlert();
    }
}
