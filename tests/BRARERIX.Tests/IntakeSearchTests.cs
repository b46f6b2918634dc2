/*
 * Tests predicate search on exam venues and interview candidates, and the check of whether an
 * applicant already has an interview result. Search takes the caller's predicate and gives back a
 * query. The test then orders that query itself, so results come in the order the caller chooses.
 */
using System.Linq;
using BRARERIX.Entity.Intake;
using BRARERIX.Entity.OnlineApplication;
using BRARERIX.Service.Intake;
using Xunit;

namespace BRARERIX.Tests
{
    public class IntakeSearchTests : TestDatabase
    {
        [Fact]
        public void ExamVenuesAreFoundByAPredicateAndTheQueryTakesTheCallersOrder()
        {
            Add(new ExamVenue { ExamVenueName = "North Hall", PreferredCityId = 1 });
            Add(new ExamVenue { ExamVenueName = "Central Hall", PreferredCityId = 2 });
            Add(new ExamVenue { ExamVenueName = "East Hall", PreferredCityId = 1 });
            IExamVenueService service = Resolve<IExamVenueService>();

            // Two of the three venues are in city 1. Ordering by name puts East Hall before North
            // Hall.
            var venues = service.Search(x => x.PreferredCityId == 1).OrderBy(x => x.ExamVenueName).Select(x => x.ExamVenueName);

            Assert.Equal(new[] { "East Hall", "North Hall" }, venues.ToList());
        }

        [Fact]
        public void InterviewCandidatesAreFoundByAPredicate()
        {
            Add(new IntakeInterivewCandidate { RoundIntakeInterviewScheduleId = 7, RoundAptitudeTestResultId = 1 });
            Add(new IntakeInterivewCandidate { RoundIntakeInterviewScheduleId = 8, RoundAptitudeTestResultId = 2 });
            Add(new IntakeInterivewCandidate { RoundIntakeInterviewScheduleId = 7, RoundAptitudeTestResultId = 3 });
            IIntakeInterivewCandidateService service = Resolve<IIntakeInterivewCandidateService>();

            // Schedule 7 holds the rows with results 1 and 3. The row in schedule 8 is left out.
            var candidates = service.Search(x => x.RoundIntakeInterviewScheduleId == 7).OrderBy(x => x.RoundAptitudeTestResultId);

            Assert.Equal(new[] { 1, 3 }, candidates.Select(x => x.RoundAptitudeTestResultId).ToList());
            var applicant = Add(new CandidateInformation { CandidateName = "A" });
            // The interview candidate is saved together with a new aptitude result that points at
            // the applicant. This is the path that AlreadyExist follows from an applicant id.
            var called = Add(new IntakeInterivewCandidate { RoundIntakeInterviewScheduleId = 9, RoundAptitudeTestResult = new RoundAptitudeTestResult { ApplicantId = applicant.Id } });
            var results = Resolve<IInterviewCandidateResultService>();
            // False before any interview result exists for the applicant. True once one is
            // inserted for the applicant's candidate row.
            Assert.False(results.AlreadyExist(applicant.Id));
            results.Insert(new InterviewCandidateResult { IntakeInterivewCandidateId = called.Id, InterviewerId = 1 });
            Assert.True(results.AlreadyExist(applicant.Id));
        }
    }
}
