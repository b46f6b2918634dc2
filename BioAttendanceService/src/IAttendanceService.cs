/*
 * Declares the WCF operations for attendance clients: posting an attendance entry from a reader,
 * and reading rounds, a round's batches, a batch's trainees with attendance status, and trainees
 * from a last-trainee id. Every call passes a user name, password and access key.
 */
using BioAttendanceService.DataContractClass;
using System.Collections.Generic;
using System.ServiceModel;

namespace BioAttendanceService
{
    [ServiceContract]
    public interface IAttendanceService
    {
        /// <summary>
        /// The outcome comes back as a plain string, not a data contract.
        /// </summary>
        [OperationContract]
        string AttendanceEntry(string userName, string pwd, string accessKey, int traineeNo, string readerNo);

        [OperationContract]
        List<RoundDataContact> GetRounds(string userName, string pwd, string accessKey);

        [OperationContract]
        List<BatchDataContact> GatBatchesSelect(string userName, string pwd, string accessKey, int roundId);
       
        [OperationContract]
        List<DailyAttendanceDataContact> GetTraineesWithStatus(string userName, string pwd, string accessKey, int roundId, int batchId);

        [OperationContract]
        List<TraineeDataContact> GetTrainees(string userName, string pwd, string accessKey, int lastTraineeId);
    }
}
