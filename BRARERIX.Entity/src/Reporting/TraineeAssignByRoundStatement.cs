/*
 * One report row giving a trainee count for a round and a numeric Type; NotMapped gives it no
 * table.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Reporting
{
    [NotMapped]
    public class TraineeAssignByRoundStatement : BaseEntity<int>
    {
        public int Type { get; set; }
        public int RoundId { get; set; }
        public int TraineeCount { get; set; }
    }
}
