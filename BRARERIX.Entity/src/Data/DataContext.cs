/*
 * Builds one Entity Framework model from every concrete class in the entity assembly that derives
 * from BaseEntity<> and is not marked [NotMapped], then serves the repositories through Set, Table
 * and ExecuteStoredProcedureList. OnModelCreating registers those types by reflection, turns off
 * pluralized table names, and spells out the relationships whose key names the conventions cannot
 * pair on their own. Entity Framework calls OnModelCreating when the model is first built for this
 * context type and reuses that model afterwards, so a change to the configuration here takes
 * effect only on a new application start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.Enlistment;
using BRARERIX.Entity.Examination;
using BRARERIX.Entity.OnlineApplication;
using BRARERIX.Entity.Intake;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.Placement;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Entity.Transaction.Invoice;

namespace BRARERIX.Data
{
    /// <summary>
    /// The EF context of every entity; the connection string "DataContext" comes from config.
    /// </summary>
    public class DataContext : DbContext, IDbContext
    {
        /// <summary>
        /// The "name=" form makes Entity Framework read the connection string entry from
        /// configuration and fail when that entry is missing.
        /// </summary>
        public DataContext() : base("name=DataContext")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The search covers only the assembly that holds BaseEntity<>, so an entity class
            // placed in another assembly is not mapped.
            var entityTypes = typeof(BaseEntity<>).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract
                && IsBaseEntity(t) && !t.IsDefined(typeof(NotMappedAttribute), false));
            // RegisterEntityType adds each type to the model even though no DbSet property names
            // it, which is what lets Set<T> work for any of them.
            foreach (var type in entityTypes)
                modelBuilder.RegisterEntityType(type);

            // Tables keep the names of the database's own SQL: singular, but for these two.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            modelBuilder.Entity<TspBioReader>().ToTable("TspBioReaders");
            modelBuilder.Entity<RawAttendance>().ToTable("RawAttendances");

            // Foreign keys whose names the conventions cannot pair with their navigation.
            modelBuilder.Entity<TrainingServiceProvider>().HasMany(x => x.TspBioReaders).WithRequired().HasForeignKey(x => x.TspId);
            // ManagerId holds the Id of the Trainee navigation, and that trainee's TspManagers
            // collection is the other end.
            modelBuilder.Entity<TspManager>().HasRequired(x => x.Trainee).WithMany(x => x.TspManagers).HasForeignKey(x => x.ManagerId);
            // TranineeBatchId is the foreign key to TraineeBatch; the property keeps this
            // spelling.
            modelBuilder.Entity<CertificateIssued>().HasRequired(x => x.TraineeBatch).WithMany(x => x.CertificateIssueds).HasForeignKey(x => x.TranineeBatchId);
            // Both keys of a transfer point at TraineeBatch, so cascading on both would give two
            // delete paths to one row, which databases such as SQL Server reject; with cascade
            // off, a batch enrolment that has transfers cannot be deleted until they are.
            modelBuilder.Entity<TraineeTransfer>().HasRequired(x => x.FromTraineeBatch).WithMany(x => x.FromTraineeTransfers).HasForeignKey(x => x.FromTraineeBatchId).WillCascadeOnDelete(false);
            modelBuilder.Entity<TraineeTransfer>().HasRequired(x => x.ToTraineeBatch).WithMany(x => x.ToTraineeTransfers).HasForeignKey(x => x.ToTraineeBatchId).WillCascadeOnDelete(false);
            // Two optional keys into the same address table, each paired with its own inverse
            // collection so Entity Framework does not merge them into one relationship.
            modelBuilder.Entity<PersonalDetail>().HasOptional(x => x.PresentAddressRef).WithMany(x => x.PersonalDetailPresentAddresses).HasForeignKey(x => x.PresentAddressId);
            modelBuilder.Entity<PersonalDetail>().HasOptional(x => x.ParmanentAddressRef).WithMany(x => x.PersonalDetailParmanentAddresses).HasForeignKey(x => x.ParmanentAddressId);
            // Unlike the PersonalDetail addresses, these are required and do not cascade, so an
            // address used by a candidate cannot be deleted.
            modelBuilder.Entity<CandidateInformation>().HasRequired(x => x.PresentAddressRef).WithMany(x => x.CandidateInformationPresentAddresses).HasForeignKey(x => x.PresentAddressId).WillCascadeOnDelete(false);
            modelBuilder.Entity<CandidateInformation>().HasRequired(x => x.ParmanentAddressRef).WithMany(x => x.CandidateInformationParmanentAddresses).HasForeignKey(x => x.ParmanentAddressId).WillCascadeOnDelete(false);
            // WithMany() with no argument leaves the zone without a collection of the candidates
            // who chose it second.
            modelBuilder.Entity<CandidateInformation>().HasOptional(x => x.TrainingZoneSecondChoice).WithMany().HasForeignKey(x => x.TrainingZoneIdSecondChoice);
            modelBuilder.Entity<RoundAptitudeTestResult>().HasRequired(x => x.CandidateInformation).WithMany(x => x.RoundAptitudeTestResults).HasForeignKey(x => x.ApplicantId);
            // TraineeId here refers to CandidateInformation, not to Trainee.
            modelBuilder.Entity<TraineeAssign>().HasRequired(x => x.CandidateInformation).WithMany(x => x.TraineeAssigns).HasForeignKey(x => x.TraineeId);
            // ReplaceTraineeId also refers to CandidateInformation.
            modelBuilder.Entity<ReplaceOrInterchange>().HasRequired(x => x.CandidateInformation).WithMany(x => x.ReplaceOrInterchanges).HasForeignKey(x => x.ReplaceTraineeId);
            modelBuilder.Entity<CourseExaminationSubject>().HasRequired(x => x.ExaminationSubject).WithMany(x => x.CourseExaminationSubjects).HasForeignKey(x => x.ExamSubjectId);
            modelBuilder.Entity<RoundCourseExaminationSubject>().HasRequired(x => x.ExaminationSubject).WithMany(x => x.RoundCourseExaminationSubjects).HasForeignKey(x => x.ExamSubjectId);
            modelBuilder.Entity<VceExaminationMarks>().HasRequired(x => x.VceExaminationSchedule).WithMany(x => x.VceExaminationMarkses).HasForeignKey(x => x.VceScheduleId);
            // CompanyTypeId is the key of OrganizationPlacementType.
            modelBuilder.Entity<OrganizationPlacement>().HasOptional(x => x.OrganizationPlacementType).WithMany(x => x.OrganizationPlacements).HasForeignKey(x => x.CompanyTypeId);
            // OrgainzationId and CoursId are used with these spellings.
            modelBuilder.Entity<JobPost>().HasOptional(x => x.Organization).WithMany(x => x.JobPosts).HasForeignKey(x => x.OrgainzationId);
            modelBuilder.Entity<JobPost>().HasOptional(x => x.Course).WithMany(x => x.JobPosts).HasForeignKey(x => x.CoursId);
            modelBuilder.Entity<TraineePlacement>().HasOptional(x => x.Organization).WithMany(x => x.TraineePlacements).HasForeignKey(x => x.OrgainzationId);
            modelBuilder.Entity<JobHistory>().HasOptional(x => x.Organization).WithMany(x => x.JobHistories).HasForeignKey(x => x.OrgainzationId);
            // ApplicationUser is keyed by a Guid, and it has no collection back to its trainees.
            modelBuilder.Entity<Trainee>().HasOptional(x => x.ApplicationUser).WithMany().HasForeignKey(x => x.UserId);

            // One-to-one details share the key of the row they belong to.
            modelBuilder.Entity<AcademicCertificateDelivered>().HasRequired(x => x.Trainee).WithOptional(x => x.AcademicCertificateDelivered);
            // In each of these, the entity named first is the dependent, and the principal's
            // navigation to it may be null.
            modelBuilder.Entity<InvoiceStatusExtend>().HasRequired(x => x.InvoiceStatus).WithOptional(x => x.InvoiceStatusExtend);
            // For example, the TraineeBankAccount of Trainee 42 has Id 42, and saving one whose Id
            // names no trainee fails on the foreign key.
            modelBuilder.Entity<TraineeBankAccount>().HasRequired(x => x.Trainee).WithOptional(x => x.TraineeBankAccount);
            modelBuilder.Entity<PersonalDetail>().HasRequired(x => x.Trainee).WithOptional(x => x.PersonalDetail);
            modelBuilder.Entity<TeachingEngagement>().HasRequired(x => x.Trainee).WithOptional(x => x.TeachingEngagement);
            modelBuilder.Entity<SpotExaminationMarksEntry>().HasRequired(x => x.ExaminationMarksEntry).WithOptional(x => x.SpotExaminationMarksEntry);
            modelBuilder.Entity<LabItemDetail>().HasRequired(x => x.LabMeasurement).WithOptional(x => x.LabItemDetail);
            modelBuilder.Entity<CandidateTransaction>().HasRequired(x => x.CandidateInformation).WithOptional(x => x.CandidateTransaction);

            base.OnModelCreating(modelBuilder);
        }

        /// <summary>
        /// True when any ancestor class is a constructed BaseEntity&lt;TKey&gt; for any TKey: for
        /// class Foo : BaseEntity&lt;int&gt;, the first base type, BaseEntity&lt;int&gt;, has the
        /// matching generic definition. The walk starts at the base type, so BaseEntity&lt;&gt;
        /// itself never matches.
        /// </summary>
        private static bool IsBaseEntity(Type type)
        {
            for (var t = type.BaseType; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(BaseEntity<>))
                    return true;
            return false;
        }

        /// <summary>
        /// Returns the same DbSet as Set&lt;TEntity&gt;, typed as IQueryable so that callers only
        /// query it.
        /// </summary>
        public IQueryable<TEntity> Table<TEntity>() where TEntity : class
        {
            return Set<TEntity>();
        }

        /// <summary>
        /// Database.SqlQuery maps the result columns to TEntity properties by name and does not
        /// track the rows it returns.
        /// </summary>
        public IList<TEntity> ExecuteStoredProcedureList<TEntity>(string commandText, params object[] parameters)
        {
            // Trimming first means a name with surrounding spaces still counts as a bare procedure
            // name.
            var sql = commandText.Trim();
            // A bare name is a stored procedure; anything else is run as the query it is.
            if (!sql.Any(char.IsWhiteSpace))
            {
                // Every parameter must be a DbParameter, or Cast throws when Join enumerates it.
                // Each name gets exactly one leading @, whether or not the caller wrote one.
                var names = parameters.Cast<DbParameter>().Select(p => "@" + p.ParameterName.TrimStart('@'));
                // For example, "GetReport" with parameters "RoundId" and "@Year" becomes "EXEC
                // GetReport @RoundId, @Year". With no parameters the trailing space is trimmed.
                // The parameters are passed by position, so their order must match the
                // procedure's.
                sql = ("EXEC " + sql + " " + string.Join(", ", names)).Trim();
            }
            // ToList runs the query before the method returns, so database errors surface here
            // rather than later, when the caller enumerates the result.
            return Database.SqlQuery<TEntity>(sql, parameters).ToList();
        }
    }
}
