/*
 * Tests the online application and payment services: candidates are inserted, listed by round,
 * paid for and checked for duplicate phone numbers, and subjects, examination results, serials and
 * SMS rows are stored alongside. Each test resolves the services against the test database and
 * reads results back through the services or a new context.
 */
using System;
using System.Linq;
using BRARERIX.Entity.Common;
using BRARERIX.Entity.OnlineApplication;
using BRARERIX.Entity.Transaction;
using BRARERIX.Service.OnlineApplication;
using BRARERIX.Service.PaymentGateway;
using Xunit;

namespace BRARERIX.Tests
{
    public class OnlineApplicationTests : TestDatabase
    {
        private static CandidateInformation Candidate(int roundId, string phone, bool deleted = false)
        {
            return new CandidateInformation { RoundId = roundId, CandidateName = phone, ContactPhoneNumber = phone, Deleted = deleted, DateOfBirth = new DateTime(1995, 1, 1), CreateDate = DateTime.Today };
        }

        [Fact]
        public void ApplicationsAreTakenListedByRoundAndPaidFor()
        {
            var service = Resolve<IOnLineApplicationService>();
            var first = Candidate(1, "01711111111");
            service.Insert(first);
            service.Insert(Candidate(1, "01822222222", deleted: true));
            service.Insert(Candidate(2, "01933333333"));
            var payments = Resolve<IPaymentService>();
            // The transaction takes the candidate's id as its own, which is how the candidate's
            // CandidateTransaction is found below.
            payments.Insert(new CandidateTransaction { Id = first.Id, Amount = 500, TrxId = "T1", TrxStatus = "0000", TrxDateTime = DateTime.Now });

            // GetAllCandidateListByRound leaves out the deleted candidate, while
            // GetCandidateListByRound keeps it, giving two rows for round 1.
            Assert.Equal(new[] { "01711111111" }, service.GetAllCandidateListByRound(1).Select(x => x.ContactPhoneNumber));
            Assert.Equal(2, service.GetCandidateListByRound(1).Count());
            Assert.Equal(500, payments.Search(x => x.TrxStatus == "0000").Single().Amount);
            Assert.Equal("T1", Resolve<IOnLineApplicationService>().GetById(first.Id).CandidateTransaction.TrxId);
            Assert.Null(payments.GetById(0));
        }

        [Fact]
        public void PhoneNumbersCountAsDuplicatesWithOrWithoutTheCountryPrefix()
        {
            var service = Resolve<IOnLineApplicationService>();
            // +8801711111111 and 01711111111 are the same number once the +88 prefix is dropped;
            // the duplicate is reported for round 1 in the 0-prefixed form even though its second
            // copy is in round 2.
            service.Insert(Candidate(1, "+8801711111111"));
            service.Insert(Candidate(2, "01711111111"));
            service.Insert(Candidate(1, "01822222222"));

            Assert.Equal(new[] { "01711111111" }, service.DuplicatePhoneNos(1));
        }

        [Fact]
        public void ASubjectIsAddedOnceAndItsIdGivenBackAfterwards()
        {
            var service = Resolve<IOnLineApplicationService>();
            var physics = new CandidateSubject { Subject = "Physics" };
            service.AddCandidateSubject(physics);
            // Surrounding spaces are ignored, so the padded subject receives the first subject's
            // id instead of becoming a new row, and two subjects remain.
            var again = new CandidateSubject { Subject = " Physics " };
            service.AddCandidateSubject(again);
            service.AddCandidateSubject(new CandidateSubject { Subject = "Botany" });

            Assert.Equal(physics.Id, again.Id);
            Assert.Equal(2, service.GetAllCandidateSubjects().Count());
        }

        [Fact]
        public void ZonesResultsSerialsAndSmsOfTheApplication()
        {
            var district = Add(new District());
            Add(new TrainingZone { DistrictId = district.Id });
            // The zone flagged Deleted is expected to be left out of GetAllTrainingZones.
            Add(new TrainingZone { DistrictId = district.Id, Deleted = true });
            var board = Add(new EducationBoard { Name = "Dhaka" });
            var service = Resolve<IOnLineApplicationService>();
            var candidate = Candidate(3, "01711111111");
            service.Insert(candidate);
            service.Insert(Candidate(4, "01822222222"));
            Add(new ExaminationResult { CandidateInformationId = candidate.Id, RollNo = "R1", EducationBoardId = board.Id });
            // The second candidate is expected to get the id following the first, so its result is
            // keyed by candidate.Id + 1.
            Add(new ExaminationResult { CandidateInformationId = candidate.Id + 1, RollNo = "R2", EducationBoardId = board.Id });
            var serial = new ApplicationSerial();
            var next = new ApplicationSerial();
            // Each generated serial takes the next id, so the second is one above the first.
            service.GenerateSerial(serial);
            service.GenerateSerial(next);
            // SendTo holds the phone number as a number: the 88 prefix followed by the local
            // 01711111111.
            service.InsertSms(new SmsTransaction { SendTo = 8801711111111, Message = "Applied", CreatedDate = DateTime.Now });

            Assert.Equal(district.Id, service.GetAllTrainingZones().Single().District.Id);
            // Results are found through the candidate's round, 3, and come with their education
            // board loaded.
            Assert.Equal("Dhaka", service.GetAllExaminationResultsByRound(3, true).Single().EducationBoard.Name);
            Assert.Equal("R2", service.GetAllExaminationResultsByCandidateId(candidate.Id + 1, true).Single().RollNo);
            Assert.Equal(serial.Id + 1, next.Id);
            using (var context = NewContext())
                Assert.Equal("Applied", context.Set<SmsTransaction>().Single().Message);
        }
    }
}
