using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Service.RoundReference
{
    public partial class BatchService
    {
        /// <summary>
        /// Closes every open batch whose held classes make up the total hours of its round course.
        /// A class lasts the contact plus hands-on hours of the course (as invoices count it), and
        /// the classes before the batch's ClassStartingNo, which it does not hold itself, count as
        /// held. The end date becomes the date of the last held class, and the cached batch lists
        /// are dropped.
        /// </summary>
        private void CheckIsAnyBatchFinished()
        {
            var heldClasses = (from classSchedule in classScheduleRepository.Table
                               where !classSchedule.Deleted && classSchedule.ActualDate != null
                                   && !classSchedule.Batch.Deleted && classSchedule.Batch.BatchEndDate == null
                               group classSchedule by classSchedule.BatchId into held
                               select new { BatchId = held.Key, Count = held.Count(), LastDate = held.Max(c => c.ActualDate) }).ToList();
            if (!heldClasses.Any())
                return;

            var batchIds = heldClasses.Select(h => h.BatchId).ToList();
            var openBatches = (from batch in batchRepository.Table
                               join roundCourse in roundCourseRepository.Table on batch.RoundCourseId equals roundCourse.Id
                               join course in courseRepository.Table on roundCourse.CourseId equals course.Id
                               where batchIds.Contains(batch.Id)
                               select new { batch, roundCourse.TotalHours, course.ContactSessionHours, course.HandSessionHours }).ToList();

            var finishedBatches = new List<Batch>();
            foreach (var open in openBatches)
            {
                var held = heldClasses.Single(h => h.BatchId == open.batch.Id);
                var classes = held.Count + Math.Max(open.batch.ClassStartingNo - 1, 0);
                if (open.TotalHours > 0 && classes * (open.ContactSessionHours + open.HandSessionHours) >= open.TotalHours)
                {
                    open.batch.BatchEndDate = held.LastDate;
                    finishedBatches.Add(open.batch);
                }
            }
            if (!finishedBatches.Any())
                return;

            batchRepository.Update(finishedBatches);
            _cacheManager.RemoveByPattern(All_BATCH_KEY);
            _cacheManager.RemoveByPattern(All_BATCH_PRELOADED_KEY);
        }
    }
}
