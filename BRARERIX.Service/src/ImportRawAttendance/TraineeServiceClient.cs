namespace BRARERIX.Service.ImportRawAttendance {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="TraineeDataContact", Namespace="http://schemas.datacontract.org/2004/07/BioAttendanceService.DataContractClass")]
    public partial class TraineeDataContact : object {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="BatchDataContact", Namespace="http://schemas.datacontract.org/2004/07/BioAttendanceService.DataContractClass")]
    public partial class BatchDataContact : object {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="TraineeBatchDataContact", Namespace="http://schemas.datacontract.org/2004/07/BioAttendanceService.DataContractClass")]
    public partial class TraineeBatchDataContact : object {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="BatchFacultyDataContact", Namespace="http://schemas.datacontract.org/2004/07/BioAttendanceService.DataContractClass")]
    public partial class BatchFacultyDataContact : object {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="RawAttendanceDataContact", Namespace="http://schemas.datacontract.org/2004/07/BioAttendanceService.DataContractClass")]
    public partial class RawAttendanceDataContact : object {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="ModuleDataContact", Namespace="http://schemas.datacontract.org/2004/07/BioAttendanceService.DataContractClass")]
    public partial class ModuleDataContact : object {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="TrainingServiceProviderDataContact", Namespace="http://schemas.datacontract.org/2004/07/BioAttendanceService.DataContractClass")]
    public partial class TrainingServiceProviderDataContact : object {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="UserLogin", Namespace="http://schemas.datacontract.org/2004/07/BioAttendanceService.DataContractClass")]
    public partial class UserLogin : object {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="RoundDataContact", Namespace="http://schemas.datacontract.org/2004/07/BioAttendanceService.DataContractClass")]
    public partial class RoundDataContact : object {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TraineeServiceClient : System.ServiceModel.ClientBase<BRARERIX.Service.ImportRawAttendance.ITraineeService>, BRARERIX.Service.ImportRawAttendance.ITraineeService {
        
        public TraineeServiceClient() {
        }
        
        public TraineeServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public BRARERIX.Service.ImportRawAttendance.TraineeDataContact[] GetAllTrainees(string userName, string pwd, long maxValue) {
            return base.Channel.GetAllTrainees(userName, pwd, maxValue);
        }
        
        public BRARERIX.Service.ImportRawAttendance.BatchDataContact[] GetAllBatch(string userName, string pwd, long maxValue) {
            return base.Channel.GetAllBatch(userName, pwd, maxValue);
        }
        
        public BRARERIX.Service.ImportRawAttendance.TraineeBatchDataContact[] GetAllTraineeBatch(string userName, string pwd, long maxValue) {
            return base.Channel.GetAllTraineeBatch(userName, pwd, maxValue);
        }
        
        public BRARERIX.Service.ImportRawAttendance.BatchFacultyDataContact[] GetAllBatchFaculty(string userName, string pwd, long maxValue) {
            return base.Channel.GetAllBatchFaculty(userName, pwd, maxValue);
        }
        
        public BRARERIX.Service.ImportRawAttendance.RawAttendanceDataContact[] GetRawAttendance(string userName, string pwd, System.DateTime lastTime) {
            return base.Channel.GetRawAttendance(userName, pwd, lastTime);
        }
        
        public BRARERIX.Service.ImportRawAttendance.ModuleDataContact[] GetAllModule(string userName, string pwd, long maxValue) {
            return base.Channel.GetAllModule(userName, pwd, maxValue);
        }
        
        public BRARERIX.Service.ImportRawAttendance.TrainingServiceProviderDataContact[] GetAllTrainingServiceProvider(string userName, string pwd, long maxValue) {
            return base.Channel.GetAllTrainingServiceProvider(userName, pwd, maxValue);
        }
        
        public bool User(BRARERIX.Service.ImportRawAttendance.UserLogin userSecurity) {
            return base.Channel.User(userSecurity);
        }
        
        public BRARERIX.Service.ImportRawAttendance.RoundDataContact[] GetAllRound(string userName, string pwd, long maxValue) {
            return base.Channel.GetAllRound(userName, pwd, maxValue);
        }
        
        public BRARERIX.Service.ImportRawAttendance.RawAttendanceDataContact[] GetRawAttendanceByTrainees(string userName, string pwd, System.DateTime lastTime, int[] traineeIds) {
            return base.Channel.GetRawAttendanceByTrainees(userName, pwd, lastTime, traineeIds);
        }
    }
}
