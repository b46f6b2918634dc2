using System.Linq;
using System.Web.Script.Serialization;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Service.Analytics
{
    public partial class DropoutAnalyticsService
    {
        /// <summary>
        /// Dropout counts of the given rounds as a JSON array, one object per round in the order
        /// of RoundId: {"RoundId":..,"RoundNo":..,"Assigned":..,"Dropout":..}. Assigned counts the
        /// distinct trainees with an undeleted enrolment in a batch of the round; Dropout those of
        /// them whose enrolment there has a withdrawal that is not deleted (the enrolment is not
        /// continuing). Ids that are not rounds are left out.
        /// </summary>
        public string TraineeDropout(int[] RoundId)
        {
            var rounds = Context.Table<Round>()
                .Where(r => RoundId.Contains(r.Id))
                .Select(r => new { r.Id, r.RoundNo })
                .ToList();
            var enrolments = Context.Table<TraineeBatch>()
                .Where(tb => !tb.Deleted && RoundId.Contains(tb.Batch.RoundCourse.RoundId))
                .Select(tb => new
                {
                    tb.Batch.RoundCourse.RoundId,
                    tb.TraineeId,
                    Withdrawn = tb.TraineeWithdrawls.Any(w => !w.Deleted)
                })
                .ToList();

            var result = RoundId.Distinct()
                .Where(id => rounds.Any(r => r.Id == id))
                .Select(id => new
                {
                    RoundId = id,
                    RoundNo = rounds.First(r => r.Id == id).RoundNo,
                    Assigned = enrolments.Where(e => e.RoundId == id).Select(e => e.TraineeId).Distinct().Count(),
                    Dropout = enrolments.Where(e => e.RoundId == id && e.Withdrawn).Select(e => e.TraineeId).Distinct().Count()
                })
                .ToList();
            return new JavaScriptSerializer().Serialize(result);
        }
    }
}
