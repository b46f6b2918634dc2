/*
 * Job post service covering JobPost and its JobPostTrainee rows. Each has create, read, update and
 * delete, a list insert and two search forms: an IQueryable that callers can keep composing, and a
 * PagedList overload that returns one page.
 */
namespace BRARERIX.Service.Transaction
{
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity;
using System.Linq.Expressions;
using PagedList;
    
	public interface IJobPostService
	{
        IQueryable<JobPost> GetAll(bool include = true);
        JobPost GetById(int id);
        void Insert(JobPost model);
        void Insert(List<JobPost> models);
        void Update(JobPost model);
        void Delete(JobPost model);
        IQueryable<JobPost> Search(Expression<Func<JobPost, bool>> predicate);
        /// <summary>
        /// Paged search from the PagedList library; the predicate defaults to null, so it can be
        /// called with only page number and size.
        /// </summary>
        IPagedList<JobPost> Search(int pageNo, int pageSize, Expression<Func<JobPost, bool>> predicate = null);

        #region JobPostTrainee

        /// <summary>
        /// These members carry a Jobpost prefix or suffix because GetAll and the searches could not
        /// be told apart by overload from the JobPost ones.
        /// </summary>
        JobPostTrainee GetByIdJobpostTrainee(int id);
        void InsertJobpostTrainee(JobPostTrainee model);
        void InsertJobpostTrainee(List<JobPostTrainee> models);
        void UpdateJobpostTrainee(JobPostTrainee model);
        void DeleteJobpostTrainee(JobPostTrainee model);
        IQueryable<JobPostTrainee> GetAllJobpostTrainee();
        IQueryable<JobPostTrainee> SearchJobpostTrainee(Expression<Func<JobPostTrainee, bool>> predicate);
        /// <summary>
        /// Unlike the JobPost paged search, the predicate here has no default and must be supplied.
        /// </summary>
        IPagedList<JobPostTrainee> SearchJobpostTrainee(int page, int pageSize, Expression<Func<JobPostTrainee, bool>> predicate);
        #endregion

    }
}
