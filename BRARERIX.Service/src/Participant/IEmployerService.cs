/*
 * Declares access to Organization records. It offers a faculty-specific listing, lookups by email
 * and by organization name, and both a list search and a paged search.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.Participant;
using PagedList;

namespace BRARERIX.Service.Participant
{
    public interface IEmployerService
    {
        IQueryable<Organization> GetAll();
        IQueryable<Organization> GetAllFaculties();
        Organization GetById(int id);
        void Insert(Organization model);
        void Update(Organization model);
        void Delete(Organization model);
        /// <summary>
        /// Returns a materialised List, unlike the IQueryable searches in other services, so the
        /// results are already loaded when the caller receives them.
        /// </summary>
        List<Organization> Search(Expression<Func<Organization, bool>> predicate);
        /// <summary>
        /// The paged overload takes a page number and size, and its predicate defaults to null.
        /// </summary>
        IPagedList<Organization> Search(int pageNo, int pageSize, Expression<Func<Organization, bool>> predicate=null);
        Organization GetByEmail(string email);
        Organization GetByOrganizationName(string companyName);
    }
}
