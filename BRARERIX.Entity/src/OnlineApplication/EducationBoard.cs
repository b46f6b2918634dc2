/*
 * A named education board that examination results can point to; the collection lists those
 * results.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
namespace BRARERIX.Entity.OnlineApplication
{
    public class EducationBoard : BaseEntity<int>
    {
        public string Name { get; set; }

        public virtual ICollection<ExaminationResult> ExaminationResults { get; set; }
    }
}
