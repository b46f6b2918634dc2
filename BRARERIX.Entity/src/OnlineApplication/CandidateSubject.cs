/*
 * A named subject that examination results can point to; the collection lists those results.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
namespace BRARERIX.Entity.OnlineApplication
{
    public class CandidateSubject : BaseEntity<int>
    {
        public string Subject { get; set; }

        public ICollection<ExaminationResult> ExaminationResults { get; set; }
    }
}
