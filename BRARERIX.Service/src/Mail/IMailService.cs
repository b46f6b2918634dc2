/*
 * Declares the mail contract. It covers getters for configured addresses, sending with an explicit
 * sender and recipient arrays, account activation from an EmailLog and a site address, and
 * searching and saving email and career hub mail logs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity;
using System.Net.Mail;
using PagedList;
using BRARERIX.Entity.Transaction;
using System.Linq.Expressions;
using System.Data.Entity.SqlServer;
using BRARERIX.Entity.Common;
using BRARERIX.Entity.MailLog;

namespace BRARERIX.Service.Mail
{
    public interface IMailService
    {
        string GetAdministratorEmail();
        /// <summary>
        /// Returns an array, unlike the other address getters, so several project manager addresses
        /// can be returned together.
        /// </summary>
        string[] GetProjectManagerEmail();
        string GetPapcEmail();
        string GetCareerhubCvSentEmail();
        string GetAttendanceEmail();
        string GetExaminationEmail();
        string GetCareerhubEmail();
        void AccountActivation(EmailLog model, string siteAddress);
        /// <summary>
        /// SendMail with no arguments and SendErrorMail take no input, so whatever they send must
        /// come from state the implementation holds.
        /// </summary>
        void SendMail();
        void SendErrorMail();
        void SendMail(string sender, string[] to, string[] cc, string subject, string body);
        void SaveMailLog(EmailLog model);
        /// <summary>
        /// The paged form takes a page number and size, and its predicate defaults to null.
        /// </summary>
        IPagedList<EmailLog> SearchEmailLog(int pageNo, int pageSize, Expression<Func<EmailLog, bool>> predicate = null);
        List<EmailLog> SearchEmailLog(Expression<Func<EmailLog, bool>> predicate);
        /// <summary>
        /// Every filter is nullable, so a caller can leave any of them unset.
        /// </summary>
        IQueryable<CareerHubMailLog> GetCareerHubMails(DateTime? fromDate, DateTime? toDate, int? roundId, int? batchId, string traineeNo);
        void SaveCareerHubMail(CareerHubMailLog model);
    }
}
