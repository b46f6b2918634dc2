/*
 * Looks up enlistment applications and manages their child records: sites, lab measurements, lab
 * item details, provided courses and faculty entries. Applications come from the inherited Table
 * and each child kind from its own repository. Sites link to applications by
 * TspEnlistmentApplicationId, and lab item details reach a site through their measurement. Most
 * list methods return deferred IQueryable filters that run only when the caller enumerates them,
 * while two site lookups return loaded lists instead. Every insert, update and delete throws a
 * plain Exception on a null model and otherwise hands the model straight to the matching
 * repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data.Entity.Validation;
using BRARERIX.Entity.Enlistment;
using System.Data.Entity;

namespace BRARERIX.Service.Enlistment
{
    public class EnlistmentService : BRARERIX.Data.RepositoryService<TspEnlistmentApplication>, IEnlistmentService
    {
        /// <summary>
        /// Repositories for each child record kind, injected through the constructor; applications
        /// themselves come from the inherited Table.
        /// </summary>
        readonly BRARERIX.Entity.IRepository<BRARERIX.Entity.Enlistment.TspEnlistmentSite> _tspEnlistmentSiteRepository;
        readonly BRARERIX.Entity.IRepository<BRARERIX.Entity.Enlistment.LabMeasurement> _tspLabMeasurementRepository;
        readonly BRARERIX.Entity.IRepository<BRARERIX.Entity.Enlistment.LabItemDetail> _tspLabItemDetailRepository;
        readonly BRARERIX.Entity.IRepository<BRARERIX.Entity.Enlistment.ProvidedCourse> _providedCourseRepository;
        readonly BRARERIX.Entity.IRepository<BRARERIX.Entity.Enlistment.TspEnlistmentFaculty> _tspEnlistmentFacultyRepository;

        /// <summary>
        /// The context goes to the base service, which backs Table; the five repositories are
        /// stored as given, with no null checks.
        /// </summary>
        public EnlistmentService(BRARERIX.Data.IDbContext dbContext, 
            BRARERIX.Entity.IRepository<BRARERIX.Entity.Enlistment.TspEnlistmentSite> tspEnlistmentSiteRepository,
            BRARERIX.Entity.IRepository<BRARERIX.Entity.Enlistment.LabMeasurement> tspLabMeasurementRepository,
            BRARERIX.Entity.IRepository<BRARERIX.Entity.Enlistment.ProvidedCourse> providedCourseRepository,
            BRARERIX.Entity.IRepository<BRARERIX.Entity.Enlistment.TspEnlistmentFaculty> tspEnlistmentFacultyRepository,
            BRARERIX.Entity.IRepository<BRARERIX.Entity.Enlistment.LabItemDetail> tspLabItemDetailRepository
            )
            : base(dbContext)
        {
            this._tspEnlistmentSiteRepository = tspEnlistmentSiteRepository;
            this._tspLabMeasurementRepository = tspLabMeasurementRepository;
            this._providedCourseRepository = providedCourseRepository;
            this._tspEnlistmentFacultyRepository = tspEnlistmentFacultyRepository;
            this._tspLabItemDetailRepository = tspLabItemDetailRepository;
        }

        /// <summary>
        /// Returns true when any application's name, lowercased, equals the input lowercased and
        /// trimmed; stored names are not trimmed, so a stored " Acme" would not match input "acme".
        /// Null or empty input returns false without querying.
        /// </summary>
        public bool IsTspNameExists(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            // Example: "  ACME  " becomes "acme" before the comparison.
            name = name.ToLower().Trim();
            if (Table.Where(x => x.Name.ToLower() == name).Any())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Exact comparison on the trimmed email with no case folding, unlike
        /// GetAllTspEnlistmentSiteByEmail; returns the first matching application or null, and null
        /// for null or empty input.
        /// </summary>
        public TspEnlistmentApplication GetEnlistmentApplicationByEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return null;
            }
            email = email.Trim();
            var query = Table.Where(x => x.Email == email);
            if(query.Any())
            {
                return query.FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Same lookup, but the application Id must also equal id, so it yields that one
        /// application only when its email matches too; otherwise null.
        /// </summary>
        public TspEnlistmentApplication GetEnlistmentApplicationByEmail(string email, int id)
        {
            if (string.IsNullOrEmpty(email))
            {
                return null;
            }
            email = email.Trim();
            var query = Table.Where(x => x.Email == email && x.Id == id);
            if (query.Any())
            {
                return query.FirstOrDefault();
            }
            return null;
        }

        public BRARERIX.Entity.Enlistment.TspEnlistmentSite GetTspEnlistmentSiteById(int id)
        {
            // Id 0 is treated as no record and returns null without a repository call; the other
            // id lookups in this class follow the same rule.
            if (id == 0)
            {
                return null;
            }

            return _tspEnlistmentSiteRepository.GetById(id);
        }

        /// <summary>
        /// Joins applications to their sites on the application id and keeps sites whose
        /// application email equals the trimmed, lowercased input, so mixed-case input with
        /// trailing spaces still matches a lowercase stored email. Null or empty input returns null
        /// rather than an empty query, so callers must check before enumerating.
        /// </summary>
        public IQueryable<BRARERIX.Entity.Enlistment.TspEnlistmentSite> GetAllTspEnlistmentSiteByEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return null;
            }
            email = email.Trim();

            email = email.ToLower();
            return from tspApplication in Table
                   join tspSite in _tspEnlistmentSiteRepository.Table on tspApplication.Id equals tspSite.TspEnlistmentApplicationId
                   where tspApplication.Email.ToLower()== email
                   select tspSite;
        }

        public IQueryable<BRARERIX.Entity.Enlistment.TspEnlistmentSite> GetAllTspEnlistmentSite()
        {
            return _tspEnlistmentSiteRepository.Table;
        }

        /// <summary>
        /// Substring search of the raw input in the owning application's name or email, with no
        /// trimming or lowercasing; results are loaded into a list at once. Null or empty input
        /// yields an empty list, whereas the email-based site query above yields null.
        /// </summary>
        public List<BRARERIX.Entity.Enlistment.TspEnlistmentSite> GetTspEnlistmentSiteByUserNameOrEmail(string userNameOrEmail)
        {
            if (string.IsNullOrEmpty(userNameOrEmail))
            {
                return new List<BRARERIX.Entity.Enlistment.TspEnlistmentSite>();
            }

            return _tspEnlistmentSiteRepository.Table.Where(x =>
                x.TspEnlistmentApplication.Name.Contains(userNameOrEmail)
                || x.TspEnlistmentApplication.Email.Contains(userNameOrEmail)).ToList();
        }

        public List<BRARERIX.Entity.Enlistment.TspEnlistmentSite> GetTspEnlistmentSiteByEnlistmentId(int tspEnlistmentApplicationId)
        {
            // Loaded immediately; an application id with no sites, including 0, gives an empty
            // list.
            return _tspEnlistmentSiteRepository.Table.Where(x => x.TspEnlistmentApplicationId == tspEnlistmentApplicationId).ToList();
        }

        public void InsertTspEnlistmentSite(TspEnlistmentSite model)
        {
            if (model == null)
                throw new Exception("TspEnlistmentSite");

            _tspEnlistmentSiteRepository.Insert(model);
        }

        public void UpdateTspEnlistmentSite(TspEnlistmentSite model)
        {
            if (model == null) throw new Exception("TspEnlistmentSite");
            _tspEnlistmentSiteRepository.Update(model);
        }

        public void DeleteTspEnlistmentSite(TspEnlistmentSite model)
        {
            if (model == null) throw new Exception("TspEnlistmentSite");
            _tspEnlistmentSiteRepository.Delete(model);
        }

        public LabMeasurement GetTspLabMeasurementById(int id)
        {
            if (id == 0)
            {
                return null;
            }

            return _tspLabMeasurementRepository.GetById(id);
        }

        public IQueryable<LabMeasurement> GetAllTspLabMeasurement(int siteId)
        {
            // Deferred filter on the measurement's site id; nothing runs until the caller
            // enumerates.
            return _tspLabMeasurementRepository.Table.Where(x=>x.TspEnlistmentSiteId == siteId);
        }

        public IQueryable<LabMeasurement> GetAllLabMeasurements()
        {
            return _tspLabMeasurementRepository.Table;
        }

        public void InsertTspLabMeasurement(LabMeasurement model)
        {
            if (model == null)
                throw new Exception("LabMeasurement");

            _tspLabMeasurementRepository.Insert(model);
        }

        public void UpdateTspLabMeasurement(LabMeasurement model)
        {
            if (model == null) throw new Exception("TspEnlistment Faculty");
            _tspLabMeasurementRepository.Update(model);
        }

        public void DeleteTspLabMeasurement(LabMeasurement model)
        {
            if (model == null) throw new Exception("TspEnlistment Faculty");
            _tspLabMeasurementRepository.Delete(model);
        }

        public LabItemDetail GetTspLabItemById(int id)
        {
            if (id == 0)
            {
                return null;
            }

            return _tspLabItemDetailRepository.GetById(id);
        }

        public IQueryable<LabItemDetail> GetAllTspLabItemDetail(int siteId)
        {
            // Filters through each detail's parent LabMeasurement and that measurement's site id,
            // so it returns the details of every measurement recorded for the site.
            return _tspLabItemDetailRepository.Table.Where(x => x.LabMeasurement.TspEnlistmentSiteId == siteId);
        }

        public void DeleteTspLabItem(LabItemDetail model)
        {
            if (model == null) throw new Exception("Tsp Lab Item");
            _tspLabItemDetailRepository.Delete(model);
        }

        public ProvidedCourse GetProvidedCourseById(int id)
        {
            if (id == 0)
            {
                return null;
            }

            return _providedCourseRepository.GetById(id);
        }

        public IQueryable<ProvidedCourse> GetAllProvidedCourse(int tspEnlistmentApplicationId)
        {
            // Courses of one application as a deferred query; nothing is loaded yet.
            return _providedCourseRepository.Table.Where(x => x.TspEnlistmentApplicationId == tspEnlistmentApplicationId);
        }

        public void InsertProvidedCourse(ProvidedCourse model)
        {
            if (model == null)
                throw new Exception("Provided Course");

            _providedCourseRepository.Insert(model);
        }

        public void UpdateProvidedCourse(ProvidedCourse model)
        {
            if (model == null) throw new Exception("Provided Course");
            _providedCourseRepository.Update(model);
        }

        public void DeleteProvidedCourse(ProvidedCourse model)
        {
            if (model == null) throw new Exception("Provided Course");
            _providedCourseRepository.Delete(model);
        }

        public TspEnlistmentFaculty GetTspEnlistmentFacultyById(int id)
        {
            if (id == 0)
            {
                return null;
            }

            return _tspEnlistmentFacultyRepository.GetById(id);
        }

        /// <summary>
        /// With include true, each faculty entry comes with its Faculty plus that faculty's
        /// PersonalDetail and TeachingEngagement in the same query; with the default false, only
        /// the entries themselves are requested. Either way the result stays deferred.
        /// </summary>
        public IQueryable<TspEnlistmentFaculty> GetAllTspEnlistmentFaculty(int tspEnlistmentApplicationId, bool include = false)
        {
            var query = _tspEnlistmentFacultyRepository.Table;

            if (include)
            {
                query = query.Include(x => x.Faculty)
                             .Include(x => x.Faculty.PersonalDetail)
                             .Include(x => x.Faculty.TeachingEngagement); 
            }

            // The filter is applied after the includes, so it keeps them.
            query = query.Where(x => x.TspEnlistmentApplicationId == tspEnlistmentApplicationId);
            return query;
        }

        public void InsertTspEnlistmentFaculty(TspEnlistmentFaculty model)
        {
            if (model == null)
                throw new Exception("LabMeasurement");

            _tspEnlistmentFacultyRepository.Insert(model);
        }

        public void UpdateTspEnlistmentFaculty(TspEnlistmentFaculty model)
        {
            if (model == null) throw new Exception("LabMeasurement");
            _tspEnlistmentFacultyRepository.Update(model);
        }

        public void DeleteTspEnlistmentFaculty(TspEnlistmentFaculty model)
        {
            if (model == null) throw new Exception("TspEnlistment Faculty");
            _tspEnlistmentFacultyRepository.Delete(model);
        }
    }
}
