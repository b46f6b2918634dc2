/*
 * Stores a batch's meeting link, with its user name and password as plain strings; PostingDate is
 * optional.
 */
using System;
using BRARERIX.Entity.RoundReference;
namespace BRARERIX.Entity.Schedule
{
   public class ZoomClassLink:BaseEntity<int>
    {
       public int BatchId { get; set; }

       public virtual Batch Batch { get; set; }

       public string ZoomLink { get; set; }

       public string UserName { get; set; }

       public string Password { get; set; }

       public DateTime? PostingDate { get; set; }


       
    }
}
