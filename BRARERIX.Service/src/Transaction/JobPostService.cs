/*
 * Wraps two repositories, one for job posts and one for the trainees linked to them, in a service
 * that checks inputs and shapes queries. Single-entity writes reject null models with
 * ArgumentNullException before reaching the repository, while list inserts go straight through.
 * Query methods return deferred IQueryable results, so filtering and eager loading run only when
 * the caller enumerates them. Paged searches sort in descending order before handing the query to
 * PagedList, which fetches one page of rows.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using PagedList;
using BRARERIX.Entity;
using BRARERIX.Entity.Transaction;

namespace BRARERIX.Service.Transaction
{
    public class JobPostService : IJobPostService
    {
        /// <summary>
        /// Both repositories come in through the constructor and are kept for the service's
        /// lifetime; nothing here disposes them.
        /// </summary>
        private IRepository<JobPost> jobPostRepository;
        private IRepository<JobPostTrainee> jobPostTraineeRepository;

        public JobPostService(IRepository<JobPost> jobPostRepository, IRepository<JobPostTrainee> jobPostTraineeRepository)
        {
            this.jobPostRepository = jobPostRepository;
            this.jobPostTraineeRepository = jobPostTraineeRepository;
        }

        #region JobPost

        public IQueryable<JobPost> GetAll(bool include = true)
        {
            var jobPost = jobPostRepository.GetAll();
            // With include set, Organization and Course load in the same query; pass false to get
            // bare rows when those navigation properties are not read.
            if (include)
            { 
                    jobPost= jobPost.Include(x => x.Organization).Include(x => x.Course);
                    return jobPost;
            }
            return jobPost;
        }
        public JobPost GetById(int id)
        {
             // An id of 0 returns null without touching the repository; any other id, including a
             // negative one, goes to the repository lookup.
             if (id == 0)
                {
                    return null;
                }                
                return jobPostRepository.GetById(id);

        }
        public void Insert(JobPost model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("JobPost");
            }
            jobPostRepository.Insert(model);
        }
        public void Insert(List<JobPost> models)
        {
            jobPostRepository.Insert(models);
        }
        public void Update(JobPost model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("JobPost");
            }
            jobPostRepository.Update(model);
        }
        public void Delete(JobPost model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("JobPost");
            }
            jobPostRepository.Delete(model);
        }

        public IQueryable<JobPost> Search(Expression<Func<JobPost, Boolean>> predicate)
        {
            return jobPostRepository.Search(predicate);
        }
        /// <summary>
        /// A pageSize of 0 becomes 50, so Search(1, 0) returns up to the 50 newest posts by
        /// PostDate; PagedList expects pageNo to start at 1.
        /// </summary>
        public IPagedList<JobPost> Search(int pageNo, int pageSize, Expression<Func<JobPost, Boolean>> predicate = null)
        {
            pageSize = pageSize == 0 ? 50 : pageSize;
            // Without a predicate the whole Table is paged, so every job post is a candidate.
            var query = predicate != null ? jobPostRepository.Search(predicate) : jobPostRepository.Table;
            return new PagedList<JobPost>(query.OrderByDescending(x => x.PostDate), pageNo, pageSize);
        }
        #endregion

        #region Jobpost Trainee
        public IQueryable<JobPostTrainee> GetAllJobpostTrainee()
        {
            // Eager-loads the trainee with its bank account and branch, and the post with its
            // organization, so callers can read these without extra queries.
            return jobPostTraineeRepository.Table.Include(x => x.Trainee).Include(x => x.Trainee.TraineeBankAccount).Include(x => x.Trainee.TraineeBankAccount.BankBranch).Include(x => x.JobPost).Include(x => x.JobPost.Organization);
        }
        public JobPostTrainee GetByIdJobpostTrainee(int id)
        {
            // Unlike GetById, an id of 0 throws here instead of returning null.
            if (id == 0)
            {
                throw new ArgumentNullException("JobpostTrainee");
            }
            return jobPostTraineeRepository.GetById(id);
        }
        public void InsertJobpostTrainee(JobPostTrainee model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("JobPost");
            }
            jobPostTraineeRepository.Insert(model);
        }
        public void InsertJobpostTrainee(List<JobPostTrainee> models)
        {
            jobPostTraineeRepository.Insert(models);
        }
        public void UpdateJobpostTrainee(JobPostTrainee model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("JobPost");
            }
            jobPostTraineeRepository.Update(model);
        }
        public void DeleteJobpostTrainee(JobPostTrainee model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("JobPost");
            }
            jobPostTraineeRepository.Delete(model);
        }
        public IQueryable<JobPostTrainee> SearchJobpostTrainee(Expression<Func<JobPostTrainee, Boolean>> predicate)
        {
            // Includes only Trainee, JobPost and its Organization, not the bank account data that
            // GetAllJobpostTrainee loads.
            return jobPostTraineeRepository.Table.Include(x => x.Trainee).Include(x => x.JobPost).Include(x => x.JobPost.Organization).Where(predicate);
        }

        public IPagedList<JobPostTrainee> SearchJobpostTrainee(int page, int pageSize, Expression<Func<JobPostTrainee, bool>> predicate)
        {
            var jobPostTraineeQuery = jobPostTraineeRepository.Table;
            jobPostTraineeQuery = jobPostTraineeQuery.Include(x => x.Trainee).Include(x => x.JobPost).Include(x => x.JobPost.Organization);
            // A null predicate pages over every trainee link.
            if (predicate != null)
                jobPostTraineeQuery = jobPostTraineeQuery.Where(predicate);

            // The page size passes through unchanged, with no fallback for 0.
            // Newest referrals come first; LINQ to Entities needs an ordering before paging.
            return new PagedList<JobPostTrainee>(jobPostTraineeQuery.OrderByDescending(x => x.Id), page, pageSize);
        }
        #endregion Jobpost Trainee
    }
}
