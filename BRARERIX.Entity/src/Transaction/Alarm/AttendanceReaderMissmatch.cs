/*
 * Describes one punch for a trainee, pairing the reader id set for the batch with the reader id
 * that was punched, plus round, batch, provider and date. NotMapped on the class keeps the type
 * out of the database model.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Transaction.Alarm
{
      [NotMappedAttribute]
       public class AttendanceReaderMissmatch : BaseEntity<int>
        {
            public string TraineeNo { get; set; }
            public string Name { get; set; }
            public int RoundId { get; set; }
            public string BatchNo { get; set; }
            public int TrainingServiceProviderId { get; set; }
            public string BatchReaderId { get; set; }
            public string PunchedCaptureTsp { get; set; }
            public string PunchedReaderId { get; set; }
            public DateTime AttendanceDate { get; set; }
 
        }
}
