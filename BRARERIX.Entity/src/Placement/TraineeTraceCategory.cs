/*
 * Names a category, by Type and Name text, for trainee communications and lists the
 * TraineeCommunicated rows filed under it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Placement
{
    public class TraineeTraceCategory:BaseEntity<int>
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public virtual ICollection<TraineeCommunicated> TraineeCommunicateds { get; set; }
    }
}
