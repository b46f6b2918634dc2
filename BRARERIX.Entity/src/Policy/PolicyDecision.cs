/*
 * Records one policy decision with subject, decision text, tag, creation and meeting dates,
 * remarks, and ParentDecision as a plain int.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;
using System.Web.Security;

namespace BRARERIX.Entity.Policy
{
    public class PolicyDecision : BaseEntity<int>
    {
        /// <summary>
        /// Required makes validation reject a null or empty Subject or Decision.
        /// </summary>
        [Required]
        public string Subject { get; set; }
        [Required]
        public string Decision { get; set; }
        public string Tag { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime MeetingDate { get; set; }
        public int ParentDecision { get; set; }
        public string Remarks { get; set; }


    }
}
