-- The invoices raised from @fromMonth/@fromYear to @toMonth/@toYear, summed per course type,
-- round and month of raising: the TSP and PC amounts, their sum, the adjustments taken off them
-- and what is left to pay.
WITH raised AS (
    SELECT c.CourseType AS Type, rc.RoundId,
           CAST(strftime('%Y', i.RaisedDate) AS INTEGER) AS InvoiceYear,
           CAST(strftime('%m', i.RaisedDate) AS INTEGER) AS InvoiceMonth,
           i.RaisedAmount, i.PcRaisedAmount, IFNULL(i.AdjustedAmount, 0) AS AdjustedAmount
    FROM "InvoiceStatus" i
    JOIN "Batch" b ON b.Id = i.BatchId
    JOIN "RoundCourse" rc ON rc.Id = b.RoundCourseId
    JOIN "Course" c ON c.Id = rc.CourseId
    WHERE i.Deleted = 0
)
SELECT ROW_NUMBER() OVER (ORDER BY InvoiceYear, InvoiceMonth, RoundId, Type) AS Id,
       Type, InvoiceYear, InvoiceMonth, RoundId,
       SUM(RaisedAmount) + SUM(PcRaisedAmount) AS AmountPayableFull,
       SUM(RaisedAmount) AS AmountPayableTsp,
       SUM(PcRaisedAmount) AS AmountPayablePc,
       SUM(AdjustedAmount) AS TotalAdjustmentAmount,
       SUM(RaisedAmount) + SUM(PcRaisedAmount) - SUM(AdjustedAmount) AS TotalPayable
FROM raised
WHERE InvoiceYear * 100 + InvoiceMonth BETWEEN @fromYear * 100 + @fromMonth AND @toYear * 100 + @toMonth
GROUP BY Type, RoundId, InvoiceYear, InvoiceMonth
ORDER BY InvoiceYear, InvoiceMonth, RoundId, Type;
