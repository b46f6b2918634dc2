-- The applications of the rounds from @RoundIdFrom to @RoundIdTo, counted per round, age (whole
-- years today), course, marital status, preferred city, gender and the districts of the present
-- and permanent addresses.
WITH applications AS (
    SELECT ci.RoundId,
           CAST(strftime('%Y', 'now') AS INTEGER) - CAST(strftime('%Y', ci.DateOfBirth) AS INTEGER)
             - (strftime('%m-%d', 'now') < strftime('%m-%d', ci.DateOfBirth)) AS Age,
           ci.CourserId, ci.MaritalStatusId, IFNULL(ci.PreferredCourseCityId, 0) AS PreferredCourseCityId,
           ci.GenderId, pa.DistrictId AS PresentDistrictId, ma.DistrictId AS PermanentDistrictId
    FROM "CandidateInformation" ci
    LEFT JOIN "Address" pa ON pa.Id = ci.PresentAddressId
    LEFT JOIN "Address" ma ON ma.Id = ci.ParmanentAddressId
    WHERE ci.RoundId BETWEEN @RoundIdFrom AND @RoundIdTo
)
SELECT ROW_NUMBER() OVER (ORDER BY RoundId, Age, CourserId, MaritalStatusId, PreferredCourseCityId, GenderId, PresentDistrictId, PermanentDistrictId) AS Id,
       RoundId, Age, CourserId, MaritalStatusId, PreferredCourseCityId, GenderId,
       PresentDistrictId, PermanentDistrictId, COUNT(*) AS TotalApplication
FROM applications
GROUP BY RoundId, Age, CourserId, MaritalStatusId, PreferredCourseCityId, GenderId, PresentDistrictId, PermanentDistrictId
ORDER BY RoundId, Age, CourserId;
