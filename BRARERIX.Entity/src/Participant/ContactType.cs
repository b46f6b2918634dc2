/*
 * Defines a kind of contact and lists the Contact rows of that kind.
 */
using System.Collections.Generic;

namespace BRARERIX.Entity.Participant
{
    public class ContactType:BaseEntity<int>
    {
        public string Name { get; set; }
        public string IconPath { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// Held as text only; nothing here checks Contact.Value against it.
        /// </summary>
        public string RegularExpression { get; set; }
        public int ShortNo { get; set; }
        public string GroupName { get; set; }
        public virtual ICollection<Contact> Contacts { get; set; }
    }
}
