using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.Transaction;

namespace BRARERIX.Service.ExternalService
{
    /// <summary>
    /// Mobile numbers are UInt64 values, so leading zeros and a plus sign cannot be kept in a
    /// lookup key.
    /// </summary>
    public interface ISmsService 
    {
        /// <summary>
        /// Gets all SMS record.
        /// </summary> 
        /// <returns>SmsTransaction List</returns>
        IQueryable<SmsTransaction > GetAll();
        /// <summary>
        /// Gets SMS record by Mobile No.
        /// </summary> 
        /// <returns>SmsTransaction List</returns>
        IQueryable<SmsTransaction> GetByMobileNo(UInt64 Mobileno); 
   
        /// <summary>
        /// Insert new SMS Record
        /// </summary>
        /// <param name="model">SMS entity detail</param> 
        void Insert(SmsTransaction  model);        
        void SentSMS(SmsTransaction  entity);
        
    }
}
