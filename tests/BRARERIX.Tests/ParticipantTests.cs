/*
 * Tests the participant services under different signed-in users: a TSP user sees only trainees
 * and providers tied to its own provider or its user links, while an administrator sees all of
 * them. Other tests cover designations and skill keywords added once by trimmed name, deletion of
 * academic details, user links and managers, bank branches and accounts, and keeping the faculty
 * list apart from email lookups. Round courses, batches and sign-ins come from shared helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.Transaction.Career;
using BRARERIX.Service.ApplicationSetup;
using BRARERIX.Service.Participant;
using BRARERIX.Service.Transaction.Career;
using Xunit;
using static BRARERIX.Tests.RoundReferenceTests;

namespace BRARERIX.Tests
{
    public class ParticipantTests : TestDatabase
    {
        private static readonly DateTime Birth = new DateTime(2000, 3, 5);

        /// <summary>
        /// The mixed-case email domain lets the tests check that email lookups ignore case; each
        /// (batch id, current) pair becomes one TraineeBatch.
        /// </summary>
        private static Trainee AddTrainee(string traineeNo, params (int BatchId, bool Current)[] batches)
        {
            return Add(new Trainee
            {
                TraineeNo = traineeNo, Name = "Name " + traineeNo, Email = traineeNo + "@Mail.com",
                PersonalDetail = new PersonalDetail { DateofBirth = Birth },
                TraineeBatches = batches.Select(b => new TraineeBatch { BatchId = b.BatchId, CurrentBatch = b.Current }).ToList()
            });
        }

        [Fact]
        public void TraineesAreFoundAndTspUsersSeeOnlyTheirOwn()
        {
            var roundCourse = AddRoundCourse("R1");
            var own = Add(new TrainingServiceProvider { Name = "Own" });
            var ownBatch = AddBatch("B1", roundCourse, own);
            var otherBatch = AddBatch("B2", roundCourse);
            var mine = AddTrainee("T1", (ownBatch.Id, true));
            // T2 once had a batch of the own provider but its current batch is the other one; the
            // TSP user still sees it in GetAll, yet FindByTraineeNo returns null for it.
            var formerlyMine = AddTrainee("T2", (ownBatch.Id, false), (otherBatch.Id, true));
            var other = AddTrainee("T3", (otherBatch.Id, true));
            // F1 has no batch, only the Faculty role, and GetById returns it to the TSP user while
            // T3 of the other provider comes back null.
            var faculty = Add(new Trainee { TraineeNo = "F1", TraineeRoles = new List<TraineeRole> { new TraineeRole { RoleName = "Faculty" } } });
            SignInTsp("tsp1", own);
            var trainees = Resolve<ITraineeService>();

            Assert.Equal(new[] { "T1", "T2" }, trainees.GetAll().Select(t => t.TraineeNo).OrderBy(t => t));
            Assert.Equal("T1", trainees.FindByEmail("t1@mail.COM").TraineeNo);
            Assert.NotNull(trainees.FindByDateOfBirth("T1", Birth));
            Assert.Null(trainees.FindByDateOfBirth("T1", Birth.AddDays(1)));
            Assert.Null(trainees.FindByTraineeNo("T2"));
            Assert.Null(trainees.GetById(other.Id));
            Assert.NotNull(trainees.GetById(faculty.Id));
            // For the TSP user the other batch yields only T2, the trainee who also has a batch of
            // the own provider; T3 stays hidden.
            Assert.Equal(new[] { "T2" }, trainees.GetTraineesByBatchId(otherBatch.Id).Select(t => t.TraineeNo));

            SignIn("admin", "Administrator");
            // The administrator sees all four trainees, the faculty member included.
            Assert.Equal(4, trainees.GetAll().Count());
            Assert.Equal(formerlyMine.Id, trainees.FindByTraineeNo("T2").Id);
            Assert.Equal(new[] { "T2", "T3" }, trainees.GetTraineesByBatchId(otherBatch.Id).Select(t => t.TraineeNo).OrderBy(t => t));
            Assert.Equal("F1", trainees.GetAllFaculties().Single().TraineeNo);
            Assert.Null(trainees.GetById(0));
            Assert.NotNull(trainees.GetById(mine.Id));
        }

        /// <summary>
        /// Runs with and without a prior faculty call; in both orders the email lookup must find
        /// T1, who is not faculty, and the faculty list must hold F1 alone, so a list kept from one
        /// call and returned by the other would fail one of the orders.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void FacultyListAndEmailLookupDoNotShareACachedList(bool facultiesFirst)
        {
            AddTrainee("T1");
            Add(new Trainee { TraineeNo = "F1", Email = "f1@mail.com", TraineeRoles = new List<TraineeRole> { new TraineeRole { RoleName = "Faculty" } } });
            var trainees = Resolve<ITraineeService>();
            if (facultiesFirst)
                trainees.GetAllFaculties().ToList();

            Assert.NotNull(trainees.FindByEmail("t1@mail.com"));
            Assert.Equal(new[] { "F1" }, trainees.GetAllFaculties().Select(t => t.TraineeNo));
        }

        [Fact]
        public void DesignationsAreAddedOnceByTrimmedName()
        {
            var trainees = Resolve<ITraineeService>();
            var first = new Designation { Name = "Manager" };
            var second = new Designation { Name = " Manager " };
            trainees.AddDesignation(first);
            // The padded name equals the existing one after trimming, so it receives the first
            // designation's id instead of a new row.
            trainees.AddDesignation(second);
            trainees.AddDesignation(new Designation { Name = "Teacher" });

            Assert.Equal(first.Id, second.Id);
            // GetDesignationByKey matches part of the name: "anag" finds Manager but not Teacher.
            Assert.Equal(new[] { "Manager" }, trainees.GetDesignationByKey("anag").Select(d => d.Name));
        }

        [Fact]
        public void CvSectionsAreSoftDeletedAndKeySkillsShareTheirKeywords()
        {
            var trainee = AddTrainee("T1");
            var trainees = Resolve<ITraineeService>();
            var academic = new AcademicDetail { TraineeId = trainee.Id, TitleOfExam = "SSC" };
            trainees.InsertAcademicDetail(academic);
            trainees.InsertAcademicDetail(new AcademicDetail { TraineeId = trainee.Id, TitleOfExam = "HSC" });
            // Deleting SSC leaves only HSC for this trainee and a single academic detail overall.
            trainees.DeleteAcademicDetail(academic);
            var certificates = Resolve<IVendorCertificateService>();
            certificates.Insert(new VendorCertificate { TraineeId = trainee.Id, Title = "CCNA" });
            // The second trainee's certificate must not appear in the first trainee's search.
            certificates.Insert(new VendorCertificate { TraineeId = AddTrainee("T2").Id, Title = "OCA" });
            var keywords = Resolve<ITraineesSkillKeywordService>();
            var java = new SkillKeyword { KeyWord = " Java " };
            // The padded keyword is stored trimmed, so inserting "Java" again hands back its id
            // instead of adding a third keyword.
            keywords.Insert(new List<SkillKeyword> { java, new SkillKeyword { KeyWord = "C#" } });
            var again = new SkillKeyword { KeyWord = "Java" };
            keywords.Insert(new List<SkillKeyword> { again });
            // The key skill points at the id given to the repeated keyword, which is the first
            // keyword's id.
            keywords.InsertTraineeKeySkill(new List<TraineeKeySkill> { new TraineeKeySkill { TraineeId = trainee.Id, SkillKyewordId = again.Id } });

            Assert.Equal(new[] { "HSC" }, trainees.SearchAcademicDetail(a => a.TraineeId == trainee.Id).Select(a => a.TitleOfExam));
            Assert.Single(trainees.GetAllAcademicDetail());
            Assert.Equal("CCNA", certificates.Search(c => c.TraineeId == trainee.Id).Single().Title);
            Assert.Equal(java.Id, again.Id);
            Assert.Equal(2, keywords.GetAll().Count());
            Assert.Equal(java.Id, trainees.GetTraineeKeySkillsByTraineeIds(new[] { trainee.Id }).Single().SkillKyewordId);
            Assert.Null(trainees.GetByIdAcademicDetail(0));
        }

        [Fact]
        public void TspUsersSeeTheProvidersTheyAreLinkedToAndTheirFaculty()
        {
            var own = Add(new TrainingServiceProvider { Name = "Own" });
            var second = Add(new TrainingServiceProvider { Name = "Second" });
            Add(new TrainingServiceProvider { Name = "Closed", Deleted = true });
            var faculty = AddTrainee("F1");
            SignInTsp("tsp1", own);
            var tsps = Resolve<ITrainingServiceProviderService>();
            var links = Resolve<IUserTrainingServiceProviderService>();
            // The link ties the TSP user's membership key to the second provider, adding that
            // provider to what the user sees.
            var link = new UserTrainingServiceProvider { UserId = (Guid)Resolve<MvcMembership.IUserService>().Get("tsp1").ProviderUserKey, TrainingServiceProviderId = second.Id };
            links.Insert(link);
            // Faculty linked to the second provider is visible to the TSP user only while the user
            // link exists.
            tsps.InsertFacultyInTsp(new FacultyInTsp { FacultyId = faculty.Id, TrainingServiceProviderId = second.Id });
            tsps.InsertTspBioReader(new TspBioReader { TspId = own.Id, ReaderId = "RD1" });
            tsps.InsertTspBioReader(new TspBioReader { TspId = second.Id, ReaderId = "RD2" });
            Assert.Equal(new[] { "Own", "Second" }, tsps.GetAll().Select(t => t.Name).OrderBy(n => n));
            Assert.Equal("F1", tsps.GetAllFacultyInTsp().Single().Faculty.TraineeNo);

            // The link is flagged Deleted before Delete is called; afterwards the TSP user sees
            // only its own provider and none of the faculty.
            link.Deleted = true;
            links.Delete(link);
            Assert.Equal(new[] { "Own" }, tsps.GetAll().Select(t => t.Name));
            Assert.Empty(tsps.GetAllFacultyInTsp());
            // Bio readers are still found for the second provider after the link is gone.
            Assert.Equal("RD2", tsps.SearchTspBioReader(r => r.TspId == second.Id).Single().ReaderId);

            SignIn("admin", "Administrator");
            // The administrator sees two providers, as the one flagged Deleted is left out.
            Assert.Equal(2, tsps.GetAll().Count);
            Assert.Single(tsps.GetAllFacultyInTsp());
            Assert.Null(tsps.GetById(0));
        }

        [Fact]
        public void RemovedTspManagersAreHidden()
        {
            var tsp = Add(new TrainingServiceProvider { Name = "Own" });
            var managers = Resolve<ITspManagerService>();
            var leaving = new TspManager { ManagerId = AddTrainee("M1").Id, TrainingServiceProviderId = tsp.Id };
            managers.Insert(leaving);
            managers.Insert(new TspManager { ManagerId = AddTrainee("M2").Id, TrainingServiceProviderId = tsp.Id, Designation = "Head" });
            // Flagging Deleted and calling Delete hides M1 from GetAll, while Search, given only a
            // predicate, still returns both rows.
            leaving.Deleted = true;
            managers.Delete(leaving);

            var manager = managers.GetAll().Single();
            Assert.Equal("M2", manager.Trainee.TraineeNo);
            Assert.Equal("Own", manager.TrainingServiceProvider.Name);
            Assert.Equal(2, managers.Search(m => m.TrainingServiceProviderId == tsp.Id).Count());
        }

        [Fact]
        public void BanksBranchesAndTraineeAccountsAreStored()
        {
            var banks = Resolve<IBankService>();
            var bank = new BankInfo();
            banks.Insert(bank);
            banks.Insert(new BankInfo());
            var main = new BankBranch { BankInfoId = bank.Id, Name = "Main" };
            banks.BankBranchInsert(main);
            // The Old branch is inserted already flagged Deleted and Other belongs to the second
            // bank, so the search, which filters Deleted itself, finds only Main.
            banks.BankBranchInsert(new BankBranch { BankInfoId = bank.Id, Name = "Old", Deleted = true });
            banks.BankBranchInsert(new BankBranch { BankInfoId = bank.Id + 1, Name = "Other" });
            var trainee = AddTrainee("T1");
            var trainees = Resolve<ITraineeService>();
            // The account's id is the trainee's id, which GetByIdBankAccount later uses to fetch
            // it for deletion.
            trainees.InsertBankAccount(new TraineeBankAccount { Id = trainee.Id, AccountNo = "001", BankBranchId = main.Id });

            Assert.Equal(2, banks.GetAll().Count());
            Assert.Equal(new[] { "Main" }, banks.BankBranchSearch(b => b.BankInfoId == bank.Id && !b.Deleted).Select(b => b.Name));
            Assert.Equal("001", trainees.SearchBankAccount(a => a.BankBranch.BankInfoId == bank.Id).Single().AccountNo);
            Assert.Null(banks.BankBranchGetById(0));
            trainees.DeleteBankAccount(trainees.GetByIdBankAccount(trainee.Id));
            Assert.Empty(trainees.GetAllBankAccount());
        }
    }
}
