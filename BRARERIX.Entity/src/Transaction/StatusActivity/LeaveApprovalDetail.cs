/*
 * One detail entry under a StatusApprovel, pairing a long EntityId with an optional numeric value,
 * an optional event date and a text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Autofac;
using BRARERIX.Entity.Enumeration;

namespace BRARERIX.Entity.Transaction.StatusActivity
{
    public class LeaveApprovalDetail:BaseEntity<int>
    {
        public int StatusApprovelId { get; set; }
        public virtual StatusApprovel StatusApprovel { get; set; }
        public long EntityId { get; set; }
        public int? Value { get; set; }
        public DateTime? EventDate { get; set; }
        public string Details { get; set; }
    }
}
