/*
 * Carries a trainee's identity and contact details, last education and status values through the
 * WCF service; gender, status and retake availability travel as plain integers, so their meaning
 * rests on the code that fills them.
 */
using System.Runtime.Serialization;
namespace BioAttendanceService.DataContractClass
{
    [DataContract]
    public class TraineeDataContact
    {
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// TraineeNo is a string here, while IAttendanceService.AttendanceEntry takes the trainee
        /// number as an int.
        /// </summary>
        [DataMember]
        public string TraineeNo { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Gender { get; set; }

        [DataMember]
        public string FatherName { get; set; }

        [DataMember]
        public string MotherName { get; set; }

        [DataMember]
        public string NationalId { get; set; }

        [DataMember]
        public string MobilNo { get; set; }

        [DataMember]
        public string PhoneNo { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string LastEducation { get; set; }

        

        [DataMember]
        public int TraineeStatus { get; set; }

        [DataMember]
        public int RetakeAvailable { get; set; }
    }
}
