/*
 * Logs one SMS with its message id, sender, recipient number, status text and code, message body,
 * creation and sent dates, and deletion flag.
 */
using Autofac;
using System.ComponentModel.DataAnnotations;
using System;
namespace BRARERIX.Entity.Transaction
{
    public class SmsTransaction : BaseEntity<int>
    {
        public string InMsgID { get; set; }
        public string SendFrom{ get; set; }
        /// <summary>
        /// SendTo is a long, so a number's leading zeros and any plus sign cannot be kept.
        /// </summary>
        public long SendTo { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// byte?, so a status code is limited to 0 through 255, or null.
        /// </summary>
        public byte? StatusCode { get; set; }
        public DateTime CreatedDate { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeletedDate { get; set; }
        public string Message { get; set; }
        public DateTime? sentDate { get; set; }

    }
}
