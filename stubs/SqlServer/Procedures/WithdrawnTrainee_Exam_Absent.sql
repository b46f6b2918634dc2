-- Per course of the rounds from @fromRound to @toRound (or of the round ids listed in @Rounds,
-- comma-separated, when given): the trainees assigned to its batches, and of those withdrawn, the
-- ones with a failed or missed examination (ResultStatus other than 0) and the ones without.
WITH selected_rounds AS (
    SELECT Id FROM "Round"
    WHERE (@Rounds IS NULL AND Id BETWEEN @fromRound AND @toRound)
       OR (@Rounds IS NOT NULL AND ',' || @Rounds || ',' LIKE '%,' || Id || ',%')
),
assigned AS (
    SELECT c.Id AS CourseId, c.CourseTitle, tb.Id AS TraineeBatchId,
           EXISTS (SELECT 1 FROM "TraineeWithdrawl" tw WHERE tw.TraineeBatchId = tb.Id AND tw.Deleted = 0) AS Withdrawn,
           EXISTS (SELECT 1 FROM "ExaminationMarksEntry" me WHERE me.TraineeBatchId = tb.Id AND me.Deleted = 0 AND me.ResultStatus <> 0) AS ExamFailed
    FROM "TraineeBatch" tb
    JOIN "Batch" b ON b.Id = tb.BatchId AND b.Deleted = 0
    JOIN "RoundCourse" rc ON rc.Id = b.RoundCourseId AND rc.Deleted = 0
    JOIN selected_rounds r ON r.Id = rc.RoundId
    JOIN "Course" c ON c.Id = rc.CourseId
    WHERE tb.Deleted = 0
)
SELECT CourseId AS Id, CourseId, CourseTitle,
       COUNT(*) AS Assigned,
       SUM(CASE WHEN Withdrawn AND ExamFailed THEN 1 ELSE 0 END) AS ExaminationWithdrawn,
       SUM(CASE WHEN Withdrawn AND NOT ExamFailed THEN 1 ELSE 0 END) AS AbsentWithdrawn
FROM assigned
GROUP BY CourseId, CourseTitle
ORDER BY CourseId;
