/*
 * Stores a named CV layout as text, together with the round courses that use it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BRARERIX.Entity.RoundReference
{
    public class TraineeCvTemplate : BaseEntity<int>
    {
        public string TempateName { get; set; }

        public string TemplateCvFormat { get; set; }

       public ICollection<RoundCourse> RoundCourses { get; set; }
    }
}
