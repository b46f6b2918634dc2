using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Enlistment;

namespace BRARERIX.Service.Enlistment
{
    /// <summary>
    /// Extends the repository of enlistment applications, so implementers also supply the generic
    /// repository members. The operations below are grouped by region: application lookups,
    /// enlistment sites, lab measurements, lab item details, provided courses and faculty. Lookups
    /// returning IQueryable can be filtered further by callers, while the list-returning lookups
    /// are already loaded. GetEnlistmentApplicationByEmail has two overloads, one taking only the
    /// email and one also taking an application id. GetAllTspEnlistmentFaculty is the only member
    /// with an include flag, and the flag defaults to false.
    /// </summary>
    public interface IEnlistmentService : IRepository<TspEnlistmentApplication>
    {
        #region TspEnlistmentApplication
        /// <summary>
        /// Checks an application by TSP name alone; use it before inserting when the name must not
        /// repeat.
        /// </summary>
        bool IsTspNameExists(string name);
        /// <summary>
        /// Get enlistment application by Email
        /// </summary>
        /// <param name="email">TSP Email</param>
        /// <returns>TspEnlistmentApplication </returns>
        TspEnlistmentApplication GetEnlistmentApplicationByEmail(string email);

        /// <summary>
        /// Get enlistment application by Email
        /// </summary>
        /// <param name="email">TSP Email</param>
        /// <param name="id">Enlistment Application Id</param>
        /// <returns>TspEnlistmentApplication </returns>
        TspEnlistmentApplication GetEnlistmentApplicationByEmail(string email, int id);
        #endregion

        #region TspEnlistmentSite
        /// <summary>
        /// Gets all tsp enlistment site.
        /// </summary>
        /// <param name="userNameOrEmail">The user name or email.</param>
        /// <returns>TspEnlistmentSite list</returns>
        List<TspEnlistmentSite> GetTspEnlistmentSiteByUserNameOrEmail(string userNameOrEmail);

        /// <summary>
        /// Gets the TSP enlistment site by identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>TspEnlistmentSite Entity</returns>
        TspEnlistmentSite GetTspEnlistmentSiteById(int id);

        /// <summary>
        /// Gets all tsp enlistment sites by email.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <returns>TspEnlistmentSite Query</returns>
        IQueryable<TspEnlistmentSite> GetAllTspEnlistmentSiteByEmail(string email);

        /// <summary>
        /// Gets all tsp enlistment site.
        /// </summary>
        /// <returns>TspEnlistmentSite Query</returns>
        IQueryable<TspEnlistmentSite> GetAllTspEnlistmentSite();

        /// <summary>
        /// Gets the TSP enlistment site by enlistment identifier.
        /// </summary>
        /// <param name="tspEnlistmentApplicationId">The TSP enlistment application identifier.</param>
        /// <returns>TspEnlistmentSite list</returns>
        List<TspEnlistmentSite> GetTspEnlistmentSiteByEnlistmentId(int tspEnlistmentApplicationId);

        /// <summary>
        /// Insert Tsp Enlistment Site.
        /// </summary>
        /// <param name="model">Model for operation</param>
        void InsertTspEnlistmentSite(TspEnlistmentSite model);

        /// <summary>
        /// Update Tsp Enlistment Site.
        /// </summary>
        /// <param name="model">Model for operation</param>
        void UpdateTspEnlistmentSite(TspEnlistmentSite model);

        /// <summary>
        /// delete Tsp Enlistment Site.
        /// </summary>
        /// <param name="model">Model for operation</param>
        void DeleteTspEnlistmentSite(TspEnlistmentSite model);
        #endregion

        #region LabMeasurement
        /// <summary>
        /// get Tsp Lab Measurement by id.
        /// </summary>
        /// <param name="id">id for query</param>
        /// <returns>Lab Measurement Entity</returns>
        LabMeasurement GetTspLabMeasurementById(int id);

        ///<summary>
        /// get all Tsp Lab Measurement
        ///</summary>
        /// <returns>Lab Measurement Entity</returns>
        IQueryable<LabMeasurement> GetAllLabMeasurements();

        ///<summary>
        /// get all Tsp Lab Measurement
        ///</summary>
        /// <returns>Lab Measurement Entity</returns>
        IQueryable<LabMeasurement> GetAllTspLabMeasurement(int siteId);

        ///<summary>
        /// insert Tsp Lab Measurement
        ///</summary>
        void InsertTspLabMeasurement(LabMeasurement model);

        ///<summary>
        /// update Tsp Lab Measurement
        ///</summary>
        void UpdateTspLabMeasurement(LabMeasurement model);

        ///<summary>
        /// delete Tsp Lab Measurement
        ///</summary>
        void DeleteTspLabMeasurement(LabMeasurement model);
        #endregion

        #region LabItemDetail
        /// <summary>
        /// get Tsp Lab Item Detail by id.
        /// </summary>
        /// <param name="id">id for query</param>
        /// <returns>Lab Item Detail Entity</returns>
        LabItemDetail GetTspLabItemById(int id);

        /// <summary>
        /// Get all Tsp Lab Item Detail by site id.
        /// </summary>
        /// <param name="siteId">id for query</param>
        /// <returns>Lab Item Detail Entity</returns>
        IQueryable<LabItemDetail> GetAllTspLabItemDetail(int siteId);

        ///<summary>
        /// delete Tsp Lab Item Detail
        ///</summary>
        void DeleteTspLabItem(LabItemDetail model);
        #endregion

        #region ProvidedCourse
        /// <summary>
        /// get Provided Course by id.
        /// </summary>
        /// <param name="id">id for query</param>
        /// <returns>Provided Course Entity</returns>
        ProvidedCourse GetProvidedCourseById(int id);

        ///<summary>
        /// get all Provided Courses by enlistment application id.
        ///</summary>
        /// <returns>Provided Course Entity</returns>
        IQueryable<ProvidedCourse> GetAllProvidedCourse(int tspEnlistmentApplicationId);

        ///<summary>
        /// insert Provided Course
        ///</summary>
        void InsertProvidedCourse(ProvidedCourse model);

        ///<summary>
        /// update Provided Course
        ///</summary>
        void UpdateProvidedCourse(ProvidedCourse model);

        ///<summary>
        /// delete Provided Course
        ///</summary>
        void DeleteProvidedCourse(ProvidedCourse model);
        #endregion

        #region TspEnlistmentFaculty
        /// <summary>
        /// get TspEnlistmentFaculty by id.
        /// </summary>
        /// <param name="id">id for query</param>
        /// <returns>TspEnlistmentFaculty Entity</returns>
        TspEnlistmentFaculty GetTspEnlistmentFacultyById(int id);

        ///<summary>
        /// get all Tsp Enlistment Faculty
        ///</summary>
        /// <returns>TspEnlistmentFaculty Entity</returns>
        IQueryable<TspEnlistmentFaculty> GetAllTspEnlistmentFaculty(int tspEnlistmentApplicationId, bool include = false);

        ///<summary>
        /// insert Tsp Enlistment Faculty
        ///</summary>
        void InsertTspEnlistmentFaculty(TspEnlistmentFaculty model);

        ///<summary>
        /// update Tsp Enlistment Faculty
        ///</summary>
        void UpdateTspEnlistmentFaculty(TspEnlistmentFaculty model);

        ///<summary>
        /// delete Tsp Enlistment Faculty
        ///</summary>
        void DeleteTspEnlistmentFaculty(TspEnlistmentFaculty model);
        #endregion
    }
}
