/*
 * Reads and writes Organization records through one injected repository, with each method checking
 * its input and then delegating. Two search forms are offered: one runs the predicate and returns
 * a finished List, and the other sorts by company name and wraps the query in a PagedList page.
 * The single-record lookups by email and by company name return a new, empty Organization instead
 * of null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using PagedList;
using BRARERIX.Entity;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Service.Participant
{
    public class EmployerService : IEmployerService
    {
        private readonly IRepository<Organization> _organizationRepository;
        public EmployerService(IRepository<Organization> organizationRepository)
        {
            _organizationRepository = organizationRepository;
        }
        public IQueryable<Organization> GetAll()
        {
            return _organizationRepository.GetAll();
        }
        /// <summary>
        /// Returns the repository's Table rather than its GetAll result, so it gives every
        /// Organization row with no filter applied in this class.
        /// </summary>
        public IQueryable<Organization> GetAllFaculties()
        {
            return _organizationRepository.Table;
        }
        /// <summary>
        /// An id of 0 returns null without a repository call.
        /// </summary>
        public Organization GetById(int id)
        {
            if (id == 0) return null;
            return _organizationRepository.GetById(id);
        }
        public void Insert(Organization model)
        {
            if (model == null) throw new ArgumentNullException("Employer");
            _organizationRepository.Insert(model);
        }
        public void Update(Organization model)
        {
            if (model == null) throw new ArgumentNullException("Employer");
            _organizationRepository.Update(model);
        }
        public void Delete(Organization model)
        {
            if (model == null) throw new ArgumentNullException("Employer");
            _organizationRepository.Delete(model);
        }
        /// <summary>
        /// ToList runs the query at once, so the caller gets a materialised list and cannot add
        /// more query steps that run on the data store.
        /// </summary>
        public List<Organization> Search(Expression<Func<Organization, bool>> predicate)
        {
            return _organizationRepository.Search(predicate).ToList();
        }

        public IPagedList<Organization> Search(int pageNo, int pageSize, Expression<Func<Organization, bool>> predicate = null)
        {
            // A page size of 0 becomes 50, so Search(1, 0) returns the first 50 organizations.
            pageSize = pageSize == 0 ? 50 : pageSize;
            // With no predicate the whole Table is paged. OrderBy on CompanyName gives the
            // skip-and-take a fixed order: with pageNo 2 and pageSize 50, rows 51 to 100 in name
            // order are returned.
            IQueryable<Organization> organizations = (predicate != null ? _organizationRepository.Search(predicate) : _organizationRepository.Table).OrderBy(x => x.CompanyName);
            // PagedList numbers pages from 1 and runs a count query as well as the page query.
            return new PagedList<Organization>(organizations, pageNo, pageSize);
        }
        /// <summary>
        /// Any and then FirstOrDefault send two queries. If no row matches, a blank Organization is
        /// returned, never null, so callers cannot use a null check to tell that nothing was found.
        /// </summary>
        public Organization GetByEmail(string email)
        {
            var organizations = _organizationRepository.Table.Where(x => x.Email == email);
            if (organizations.Any())
            {
                return organizations.FirstOrDefault();
            }

            return new Organization();
        }
        /// <summary>
        /// Matches the exact CompanyName value and, like GetByEmail, returns the first match or a
        /// new empty Organization when there is none.
        /// </summary>
        public Organization GetByOrganizationName(string companyName)
        {
            var organizations = _organizationRepository.Table.Where(x => x.CompanyName == companyName);
            if (organizations.Any())
            {
                return organizations.FirstOrDefault();
            }

            return new Organization();
        }
    }
}
