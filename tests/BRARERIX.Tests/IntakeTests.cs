/*
 * Tests the intake services that carry an applicant from aptitude results through interview, award
 * and trainee assignment. Candidate supplies round-3 applicants. The first test checks that
 * results already called to interview are screened out. The second stores invalid exam ids and
 * previous trainees. The third builds the full chain for two candidates before assigning one of
 * them, replacing them and bundling certificates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.Intake;
using BRARERIX.Entity.OnlineApplication;
using BRARERIX.Service.Intake;
using Xunit;

namespace BRARERIX.Tests
{
    public class IntakeTests : TestDatabase
    {
        /// <summary>
        /// Every candidate is in round 3, the round the tests query.
        /// </summary>
        private static CandidateInformation Candidate(string name)
        {
            return Add(new CandidateInformation { RoundId = 3, CandidateName = name, DateOfBirth = new DateTime(1995, 1, 1), CreateDate = DateTime.Today });
        }

        [Fact]
        public void AptitudeResultsAlreadyCalledToInterviewAreScreenedOut()
        {
            var called = Candidate("Called");
            var waiting = Candidate("Waiting");
            var results = new List<RoundAptitudeTestResult>
            {
                new RoundAptitudeTestResult { ApplicantId = called.Id, RoundId = 3, EnglishMarks = 40, MathMarks = 35 },
                new RoundAptitudeTestResult { ApplicantId = waiting.Id, RoundId = 3, EnglishMarks = 30, MathMarks = 45 },
                new RoundAptitudeTestResult { ApplicantId = waiting.Id, RoundId = 4, EnglishMarks = 20, MathMarks = 20 }
            };
            var service = Resolve<IRoundAptitudeTestResultService>();
            // After the bulk insert each element has its id, which the next line relies on.
            service.Insert(results);
            // Only the first result is called to interview, so that applicant is expected to be
            // screened out.
            Add(new IntakeInterivewCandidate { RoundAptitudeTestResultId = results[0].Id, RoundIntakeInterviewScheduleId = 1 });

            // Waiting's round-4 result is excluded by the round. Called is excluded by its
            // interview row, leaving only Waiting.
            Assert.Equal(new[] { "Waiting" }, service.GetNonDuplcateCandidates(3, true).Select(x => x.CandidateInformation.CandidateName));
            // Plain Search still counts both round-3 results, the called one included. Only
            // GetNonDuplcateCandidates screens.
            Assert.Equal(2, service.Search(x => x.RoundId == 3).Count());
            Assert.Null(service.GetById(0));
        }

        [Fact]
        public void InvalidIdsAndPreviousTraineesAreKeptForScreening()
        {
            var invalidIds = Resolve<IIntakeExamInvalidIdService>();
            invalidIds.Insert(new List<IntakeExamInvalidId>
            {
                new IntakeExamInvalidId { RoundId = 3, InvalidId = 1001 },
                new IntakeExamInvalidId { RoundId = 3, InvalidId = 1002 },
                new IntakeExamInvalidId { RoundId = 4, InvalidId = 2001 }
            });
            var previous = Resolve<IPreviousTraineeService>();
            previous.Insert(new PreviousTrainee { TraineeId = "T1", SscRoll = "111" });
            previous.Insert(new PreviousTrainee { TraineeId = "T2", SscRoll = "222" });
            previous.Delete(previous.Search(x => x.TraineeId == "T2").Single());

            // Id 2001 belongs to round 4, so round 3 gives 1001 and 1002.
            Assert.Equal(new[] { 1001, 1002 }, invalidIds.GetAllByRound(3).Select(x => x.InvalidId).OrderBy(x => x));
            // T2 was removed through the service, so only T1's roll is left.
            Assert.Equal(new[] { "111" }, previous.GetAll().Select(x => x.SscRoll));
            Assert.Null(previous.GetById(0));
            // The cast selects the single-row Insert over the list overload. A null row is
            // expected to throw ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => invalidIds.Insert((IntakeExamInvalidId)null));
        }

        [Fact]
        public void AwardsAreFoundByApplicantAndCandidatesAssignedReplacedAndBundled()
        {
            var awarded = Candidate("Awarded");
            var other = Candidate("Other");
            var schedule = new RoundAwardSchedule { RoundId = 3, ScheduleDate = DateTime.Today, ScheduleTime = "10:00" };
            Resolve<IRoundAwardScheduleService>().Insert(schedule);
            // A slot for two candidates under the award schedule. Its Total is checked at the end
            // to be unchanged after the awards.
            var slot = new RoundAwardCandidateSlot { RoundAwardScheduleId = schedule.Id, RoundId = 3, Total = 2 };
            Resolve<IRoundAwardCandidateSlotService>().Insert(slot);
            var board = Add(new RoundIntakeInterviewSchedule { RoundId = 3, InterviewDate = DateTime.Today });
            var awards = new List<AwardedCandidate>();
            // Each candidate gets the full chain: aptitude result, interview candidate, interview
            // result, and an award in the shared slot.
            foreach (var candidate in new[] { awarded, other })
            {
                var result = Add(new RoundAptitudeTestResult { ApplicantId = candidate.Id, RoundId = 3 });
                var interview = Add(new IntakeInterivewCandidate { RoundAptitudeTestResultId = result.Id, RoundIntakeInterviewScheduleId = board.Id });
                var verdict = Add(new InterviewCandidateResult { IntakeInterivewCandidateId = interview.Id, InterviewerId = 1 });
                awards.Add(new AwardedCandidate { InterviewCandidateResultId = verdict.Id, RoundAwardCandidateSlotId = slot.Id });
            }
            var service = Resolve<IAwardedCandidateService>();
            service.Insert(awards);

            var info = new TraineeAssingExtendInfo { RoundId = 3, IdbRegNumber = "IDB-1", ReportingDate = DateTime.Today, ClassStartDate = DateTime.Today, DistributionDate = DateTime.Today };
            Resolve<ITraineeAssingExtendInfoService>().Insert(info);
            var assigns = Resolve<ITraineeAssignService>();
            var assign = new TraineeAssign { TraineeId = awarded.Id, BatchId = "B1", TraineeAssingExtendInfoId = info.Id, SubmitDate = DateTime.Today };
            // Both candidates are assigned in one call, to B1 and B2, under the same extended
            // info.
            assigns.Insert(new List<TraineeAssign> { assign, new TraineeAssign { TraineeId = other.Id, BatchId = "B2", TraineeAssingExtendInfoId = info.Id, SubmitDate = DateTime.Today } });
            // Other replaces on the awarded candidate's assignment, with B1 recorded as the
            // previous batch.
            Resolve<IReplaceOrInterchangeService>().Insert(new ReplaceOrInterchange { ReplaceTraineeId = other.Id, TraineeAssignId = assign.Id, PreviousBathcId = "B1", ReplaceDate = DateTime.Today });
            Resolve<ISubmitCertificateBundleService>().Insert(new SubmitCertificateBundle { AwardedCandidateId = awards[0].Id, CertificateGroupId = 1, SubmitDate = DateTime.Today });

            var firstAward = awards[0].Id;
            // The award is found from the candidate id by following the chain back to the
            // applicant.
            Assert.Equal(awards[1].Id, service.GetAwardedCandidateByCandidateId(other.Id).Id);
            // GetAll(true) is expected to load the navigation chain from the award up to the
            // candidate's name.
            Assert.Equal("Awarded", service.GetAll(true).Single(x => x.Id == firstAward).InterviewCandidateResult.IntakeInterivewCandidate.RoundAptitudeTestResult.CandidateInformation.CandidateName);
            // Id 0 has no award, so null is expected.
            Assert.Null(service.GetAwardedCandidateByCandidateId(0));
            Assert.Equal("B2", assigns.Search(x => x.TraineeId == other.Id).Single().BatchId);
            // The replace row's CandidateInformation is the replacing trainee, Other.
            Assert.Equal("Other", Resolve<IReplaceOrInterchangeService>().GetAll().Single().CandidateInformation.CandidateName);
            // GetAll(true) on assignments loads their replacement rows.
            Assert.Equal(other.Id, Resolve<ITraineeAssignService>().GetAll(true).Single(x => x.Id == assign.Id).ReplaceOrInterchanges.Single().ReplaceTraineeId);
            Assert.Equal(firstAward, Resolve<ISubmitCertificateBundleService>().Search(x => x.CertificateGroupId == 1).Single().AwardedCandidateId);
            Assert.Equal(2, Resolve<IRoundAwardCandidateSlotService>().GetById(slot.Id).Total);
        }
    }
}
