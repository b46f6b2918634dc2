-- The faculty of every running batch (not ended, not deleted), one row per module they teach:
-- the classes the course schedule plans for the module, the classes held, and of those the ones
-- whose topic was completed.
SELECT bf.Id, rc.RoundId, b.Id AS BatchId, bf.ModuleId AS Module, c.Id AS CourseId, c.CourseName,
       tsp.ShortName, b.BatchNo AS BatchName, c.CourseType, bf.FacultyId, f.Name AS FacultyName,
       b.BatchStartDate, b.BatchEndDate,
       (SELECT COUNT(*) FROM "CourseSchedule" cs
        WHERE cs.RoundCourseId = rc.Id AND cs.ModuleId = bf.ModuleId AND cs.Deleted = 0) AS TotalClass,
       (SELECT COUNT(*) FROM "ClassSchedule" cl JOIN "CourseSchedule" cs ON cs.Id = cl.CourseScheduleId
        WHERE cl.BatchId = b.Id AND cs.ModuleId = bf.ModuleId AND cl.Deleted = 0 AND cl.ActualDate IS NOT NULL
          AND cl.TopicCompleted = 1) AS CompletedClass,
       (SELECT COUNT(*) FROM "ClassSchedule" cl JOIN "CourseSchedule" cs ON cs.Id = cl.CourseScheduleId
        WHERE cl.BatchId = b.Id AND cs.ModuleId = bf.ModuleId AND cl.Deleted = 0 AND cl.ActualDate IS NOT NULL) AS ClassCount
FROM "BatchFaculty" bf
JOIN "Batch" b ON b.Id = bf.BatchId AND b.Deleted = 0 AND b.BatchEndDate IS NULL
JOIN "RoundCourse" rc ON rc.Id = b.RoundCourseId
JOIN "Course" c ON c.Id = rc.CourseId
JOIN "TrainingServiceProvider" tsp ON tsp.Id = b.TrainingServiceProviderId
JOIN "Trainee" f ON f.Id = bf.FacultyId
WHERE bf.Deleted = 0
ORDER BY rc.RoundId, b.BatchNo, bf.ModuleId;
