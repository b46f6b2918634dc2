/*
 * Declares the service contract for trainee records and the profile sections attached to them:
 * personal details, additional info, academic details, training certifications, experience,
 * references, vendor certificates, projects, bank accounts, key skills and contacts. Most sections
 * repeat one shape of GetAll, GetById, Insert, Update, Delete and Search. Each member carries the
 * section name, because several parameterless GetAll members could not otherwise sit side by side
 * in one interface. Section searches return materialized lists, except for bank accounts, which
 * returns a queryable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRARERIX.Entity;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction.Career;

namespace BRARERIX.Service.Participant
{
    public interface ITraineeService
    {
        IQueryable<Trainee> GetAll();
        /// <summary>
        /// Faculty members come back as Trainee entities, so the same type and query operators
        /// apply to both sets.
        /// </summary>
        IQueryable<Trainee> GetAllFaculties();
        Trainee GetById(int id);
        /// <summary>
        /// Looks up by the Guid user identity rather than by the integer key that GetById uses.
        /// </summary>
        Trainee GetByUserId(Guid id);
        void Insert(Trainee model);
        void Update(Trainee model);
        void Delete(Trainee model);
        /// <summary>
        /// checkTsp defaults to false, so callers must pass true to request the Tsp-aware form. The
        /// result is a queryable, so the caller can add further filters before it runs.
        /// </summary>
        IQueryable<Trainee> Search(Expression<Func<Trainee, bool>> predicate, bool checkTsp = false);
        IQueryable<Trainee> GetTraineesByBatchId(int batchId);
        Trainee FindByEmail(string email);
        /// <summary>
        /// Needs both a trainee number and a date of birth, and neither parameter has a default.
        /// </summary>
        Trainee FindByDateOfBirth(string traineeNo,DateTime dateOfBirth);
        Trainee FindByTraineeNo(string traineeNo);
        IQueryable<CourseConsultant> GetAllConsultant();
        void AddDesignation(Designation entity);
        /// <summary>
        /// Finds a role by its name string rather than by a key.
        /// </summary>
        TraineeRole GetTraineeRoleByRoleName(string name);
        
        #region Personal Detail
        /// <summary>
        /// The sections below follow the same six-member pattern. GetAll returns a queryable and
        /// Search returns a list built from the given predicate.
        /// </summary>
        IQueryable<PersonalDetail> GetAllPersonalDetail();
        PersonalDetail GetByIdPersonalDetail(int id);
        void InsertPersonalDetail(PersonalDetail model);
        void UpdatePersonalDetail(PersonalDetail model);
        void DeletePersonalDetail(PersonalDetail model);
        List<PersonalDetail> SearchPersonalDetail(Expression<Func<PersonalDetail, bool>> predicate);
        #endregion
        
        #region  AdditionalInfo
        IQueryable<AdditionalInfo> GetAllAdditionalInfo();
        AdditionalInfo GetByIdAdditionalInfo(int id);
        void InsertAdditionalInfo(AdditionalInfo model);
        void UpdateAdditionalInfo(AdditionalInfo model);
        void DeleteAdditionalInfo(AdditionalInfo model);
        List<AdditionalInfo> SearchAdditionalInfo(Expression<Func<AdditionalInfo, bool>> predicate);
        #endregion
        
        #region  AcademicDetail   
        IQueryable<AcademicDetail> GetAllAcademicDetail();
        AcademicDetail GetByIdAcademicDetail(int id);
        void InsertAcademicDetail(AcademicDetail model);
        void UpdateAcademicDetail(AcademicDetail model);
        void DeleteAcademicDetail(AcademicDetail model);
        List<AcademicDetail> SearchAcademicDetail(Expression<Func<AcademicDetail, bool>> predicate);
        #endregion

        #region  TrainingCertification        
        IQueryable<TrainingCertification> GetAllTrainingCertification();
        TrainingCertification GetByIdTrainingCertification(int id);
        void InsertTrainingCertification(TrainingCertification model);
        void UpdateTrainingCertification(TrainingCertification model);
        void DeleteTrainingCertification(TrainingCertification model);
        List<TrainingCertification> SearchTrainingCertification(Expression<Func<TrainingCertification, bool>> predicate);
        #endregion
        
        #region  TraineeExperience        
        IQueryable<TraineeExperience> GetAllTraineeExperience();
        TraineeExperience GetByIdTraineeExperience(int id);
        void InsertTraineeExperience(TraineeExperience model);
        void UpdateTraineeExperience(TraineeExperience model);
        void DeleteTraineeExperience(TraineeExperience model);
        List<TraineeExperience> SearchTraineeExperience(Expression<Func<TraineeExperience, bool>> predicate);
        #endregion
        
        #region  TraineeReference        
        IQueryable<TraineeReference> GetAllTraineeReference();
        TraineeReference GetByIdTraineeReference(int id);
        void InsertTraineeReference(TraineeReference model);
        void UpdateTraineeReference(TraineeReference model);
        void DeleteTraineeReference(TraineeReference model);
        List<TraineeReference> SearchTraineeReference(Expression<Func<TraineeReference, bool>> predicate);
        #endregion

        #region  VendorCertificate        
        IQueryable<VendorCertificate> GetAllVendorCertificate();
        VendorCertificate GetByIdVendorCertificate(int id);
        void InsertVendorCertificate(VendorCertificate model);
        void UpdateVendorCertificate(VendorCertificate model);
        void DeleteVendorCertificate(VendorCertificate model);
        List<VendorCertificate> SearchVendorCertificate(Expression<Func<VendorCertificate, bool>> predicate);
        #endregion
        
        #region  TraineeProject        
        IQueryable<TraineeProject> GetAllTraineeProject();
        TraineeProject GetByIdTraineeProject(int id);
        void InsertTraineeProject(TraineeProject model);
        void UpdateTraineeProject(TraineeProject model);
        void DeleteTraineeProject(TraineeProject model);
        List<TraineeProject> SearchTraineeProject(Expression<Func<TraineeProject, bool>> predicate);
        #endregion

        #region TraineeBankAccount
        IQueryable<TraineeBankAccount> GetAllBankAccount();
        TraineeBankAccount GetByIdBankAccount(int id);
        void InsertBankAccount(TraineeBankAccount model);
        void UpdateBankAccount(TraineeBankAccount model);
        void DeleteBankAccount(TraineeBankAccount model);
        /// <summary>
        /// Unlike the other section searches, this one returns an IQueryable, so the caller can
        /// compose it further before it runs.
        /// </summary>
        IQueryable<TraineeBankAccount> SearchBankAccount(Expression<Func<TraineeBankAccount, bool>> predicate);
        #endregion

        /// <summary>
        /// Looks up designations by a string key and returns a queryable of the matches.
        /// </summary>
        IQueryable<Designation> GetDesignationByKey(string key);
        List<TraineeKeySkill> GetTraineeKeySkillsByTraineeId(int traineeId);
        /// <summary>
        /// Array form of the key-skill lookup, so skills for several trainees come back in one call
        /// instead of one call per id.
        /// </summary>
        List<TraineeKeySkill> GetTraineeKeySkillsByTraineeIds(int[] traineeId);


        #region ContactType
        /// <summary>
        /// Contact types can only be listed through this interface.
        /// </summary>
        IQueryable<ContactType> ContactTypeGetAll();
        #endregion

        #region Contact
        /// <summary>
        /// Contacts can only be listed and inserted here, with no update, delete or by-id lookup.
        /// </summary>
        IQueryable<Contact> ContactGetAll();
        void ContactInsert(Contact model);
        #endregion

        #region TraineeContact
        /// <summary>
        /// Trainee contacts get full create, update, delete and by-id lookup. The section name
        /// comes first in these member names.
        /// </summary>
        IQueryable<TraineeContact> TraineeContactGetAll();
        void TraineeContactInsert(TraineeContact model);
        void TraineeContactUpdate(TraineeContact model);
        void TraineeContactDelete(TraineeContact model);
        TraineeContact TraineeContactGetById(int id);
        #endregion
    }
}
