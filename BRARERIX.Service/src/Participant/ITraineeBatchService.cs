/*
 * Declares the contract for reading and maintaining trainee-batch records, their transfers and the
 * certificates issued to them. Queryable members return queries the caller can still filter before
 * they run. List and single-entity members return results that are already materialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRARERIX.Entity;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.Transaction;

namespace BRARERIX.Service.Participant
{
    public interface ITraineeBatchService
    {
        /// <summary>
        /// Both flags default to false, so callers must pass true explicitly to get the
        /// continuing-only or include form.
        /// </summary>
        IQueryable<TraineeBatch> GetAll(bool ContinuingOnly = false, bool Include = false);
        IQueryable<TraineeTransfer> GetAllTraineeTransfer();
        TraineeBatch GetById(int id);
        /// <summary>
        /// Takes one string that may hold a trainee number or a name, and returns the matches as a
        /// materialized list.
        /// </summary>
        List<TraineeBatch> GetCfTraineeByNoOrName(string traineeNoOrName);
        List<TraineeBatch> GetTraineeByNoOrName(string traineeNoOrName);
        TraineeBatch GetTraineeByEmail(string email);
        TraineeBatch GetTraineeByUserId(Guid userId);
        void Insert(TraineeBatch model);
        void Update(TraineeBatch model);
        void Delete(TraineeBatch model);
        IQueryable<TraineeBatch> Search(Expression<Func<TraineeBatch, bool>> predicate);
        List<TraineeList> GetTrainees(int roundId, int batchId);
        IQueryable<CertificateIssued> CertificateIssuedGetAll();
        List<CertificateIssued> GetCertificateIssuedByTraineeBatchId(int TraineeBatchId);
    }
}
