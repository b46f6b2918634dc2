/*
 * An unmapped message holder with an int type code, the message text and a Data string.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Transaction.Alarm
{
    [NotMapped]
    public class SystemAlarmMessage : BaseEntity<int>
    {
        public int MessageType { get; set; }
        public string Message { get; set; }
        public string Data { get; set; }
    }
}
