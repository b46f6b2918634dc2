using System.ServiceModel;

namespace BioAttendanceService
{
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
