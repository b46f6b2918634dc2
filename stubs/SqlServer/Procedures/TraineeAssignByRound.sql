-- The trainees assigned to the batches of each round from @fromRound to @toRound, per course type.
SELECT ROW_NUMBER() OVER (ORDER BY rc.RoundId, c.CourseType) AS Id,
       c.CourseType AS Type, rc.RoundId, COUNT(tb.Id) AS TraineeCount
FROM "TraineeBatch" tb
JOIN "Batch" b ON b.Id = tb.BatchId AND b.Deleted = 0
JOIN "RoundCourse" rc ON rc.Id = b.RoundCourseId AND rc.Deleted = 0
JOIN "Course" c ON c.Id = rc.CourseId
WHERE tb.Deleted = 0 AND rc.RoundId BETWEEN @fromRound AND @toRound
GROUP BY rc.RoundId, c.CourseType
ORDER BY rc.RoundId, c.CourseType;
