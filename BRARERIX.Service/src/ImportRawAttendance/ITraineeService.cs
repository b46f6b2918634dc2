namespace BRARERIX.Service.ImportRawAttendance {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ImportRawAttendance.ITraineeService")]
    public interface ITraineeService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITraineeService/GetAllTrainees", ReplyAction="http://tempuri.org/ITraineeService/GetAllTraineesResponse")]
        BRARERIX.Service.ImportRawAttendance.TraineeDataContact[] GetAllTrainees(string userName, string pwd, long maxValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITraineeService/GetAllBatch", ReplyAction="http://tempuri.org/ITraineeService/GetAllBatchResponse")]
        BRARERIX.Service.ImportRawAttendance.BatchDataContact[] GetAllBatch(string userName, string pwd, long maxValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITraineeService/GetAllTraineeBatch", ReplyAction="http://tempuri.org/ITraineeService/GetAllTraineeBatchResponse")]
        BRARERIX.Service.ImportRawAttendance.TraineeBatchDataContact[] GetAllTraineeBatch(string userName, string pwd, long maxValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITraineeService/GetAllBatchFaculty", ReplyAction="http://tempuri.org/ITraineeService/GetAllBatchFacultyResponse")]
        BRARERIX.Service.ImportRawAttendance.BatchFacultyDataContact[] GetAllBatchFaculty(string userName, string pwd, long maxValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITraineeService/GetRawAttendance", ReplyAction="http://tempuri.org/ITraineeService/GetRawAttendanceResponse")]
        BRARERIX.Service.ImportRawAttendance.RawAttendanceDataContact[] GetRawAttendance(string userName, string pwd, System.DateTime lastTime);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITraineeService/GetAllModule", ReplyAction="http://tempuri.org/ITraineeService/GetAllModuleResponse")]
        BRARERIX.Service.ImportRawAttendance.ModuleDataContact[] GetAllModule(string userName, string pwd, long maxValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITraineeService/GetAllTrainingServiceProvider", ReplyAction="http://tempuri.org/ITraineeService/GetAllTrainingServiceProviderResponse")]
        BRARERIX.Service.ImportRawAttendance.TrainingServiceProviderDataContact[] GetAllTrainingServiceProvider(string userName, string pwd, long maxValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITraineeService/User", ReplyAction="http://tempuri.org/ITraineeService/UserResponse")]
        bool User(BRARERIX.Service.ImportRawAttendance.UserLogin userSecurity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITraineeService/GetAllRound", ReplyAction="http://tempuri.org/ITraineeService/GetAllRoundResponse")]
        BRARERIX.Service.ImportRawAttendance.RoundDataContact[] GetAllRound(string userName, string pwd, long maxValue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITraineeService/GetRawAttendanceByTrainees", ReplyAction="http://tempuri.org/ITraineeService/GetRawAttendanceByTraineesResponse")]
        BRARERIX.Service.ImportRawAttendance.RawAttendanceDataContact[] GetRawAttendanceByTrainees(string userName, string pwd, System.DateTime lastTime, int[] traineeIds);
    }
    
}
