/*
 * A plain object rather than an entity: it has no key, only a Batch reference, optional incomplete
 * and complete dates, and two class counts whose relation nothing here enforces.
 */
using System;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Entity.ApplicationSetup;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Schedule
{
    public class IncompleteClass 
    {
        public Batch Batch { get; set; }
        public DateTime? IncompleteDate { get; set; }
        public DateTime? CompleteDate { get; set; }
        public int TotalClass { get; set; }
        public int TotalCompletedClass { get; set; }
    }
}
