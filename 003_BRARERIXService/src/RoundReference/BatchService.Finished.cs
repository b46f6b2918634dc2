using System.Linq;

namespace BRARERIX.Service.RoundReference
{
    public partial class BatchService
    {
        /// <summary>
        /// Closes every open batch whose course schedules have all been held: its end date becomes
        /// the date of its last held class, and the cached batch lists are dropped.
        /// </summary>
        private void CheckIsAnyBatchFinished()
        {
            var finishedBatches = batchRepository.Table
                .Where(b => !b.Deleted && b.BatchEndDate == null
                    && b.RoundCourse.CourseSchedules.Any(cs => !cs.Deleted)
                    && b.RoundCourse.CourseSchedules.Where(cs => !cs.Deleted)
                        .All(cs => cs.ClassSchedules.Any(c => c.BatchId == b.Id && !c.Deleted && c.ActualDate != null)))
                .ToList();
            if (!finishedBatches.Any())
                return;

            foreach (var batch in finishedBatches)
            {
                batch.BatchEndDate = classScheduleRepository.Table
                    .Where(c => c.BatchId == batch.Id && !c.Deleted && c.ActualDate != null)
                    .Max(c => c.ActualDate);
            }
            batchRepository.Update(finishedBatches);
            _cacheManager.RemoveByPattern(All_BATCH_KEY);
            _cacheManager.RemoveByPattern(All_BATCH_PRELOADED_KEY);
        }
    }
}
