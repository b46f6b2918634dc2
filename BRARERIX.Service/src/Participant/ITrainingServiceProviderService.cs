/*
 * Declares the contract for training service providers, the bio readers registered to them and the
 * faculty assigned to them. The provider members return materialized lists from GetAll and Search.
 * The TspBioReader and FacultyInTsp sections return queryables from both, so callers can still
 * filter those before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Service.Participant
{
    public interface ITrainingServiceProviderService
    {
        /// <summary>
        /// Returns a List, so every provider is loaded before the caller can filter, unlike the
        /// queryable GetAll of the two sections below.
        /// </summary>
        List<TrainingServiceProvider> GetAll();
        TrainingServiceProvider GetById(int id);
        void Insert(TrainingServiceProvider model);
        void Update(TrainingServiceProvider model);
        void Delete(TrainingServiceProvider model);
        List<TrainingServiceProvider> Search(Expression<Func<TrainingServiceProvider, bool>> predicate);

        #region TspBioReader
        IQueryable<TspBioReader> GetAllTspBioReader();
        TspBioReader GetByIdTspBioReader(int id);
        void InsertTspBioReader(TspBioReader model);
        void UpdateTspBioReader(TspBioReader model);
        void DeleteTspBioReader(TspBioReader model);
        IQueryable<TspBioReader> SearchTspBioReader(Expression<Func<TspBioReader, bool>> predicate);
        #endregion
        
        #region FacultyInTsp
        IQueryable<FacultyInTsp> GetAllFacultyInTsp();
        FacultyInTsp GetByIdFacultyInTsp(int id);
        void InsertFacultyInTsp(FacultyInTsp model);
        void UpdateFacultyInTsp(FacultyInTsp model);
        void DeleteFacultyInTsp(FacultyInTsp model);
        IQueryable<FacultyInTsp> SearchFacultyInTsp(Expression<Func<FacultyInTsp, bool>> predicate);
        #endregion
    }
}
