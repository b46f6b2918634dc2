/*
 * Creates and stores two kinds of short verification codes. Recovery tokens keep their code as
 * plain text, while account verification records keep only a salted hash of it. Both paths draw a
 * five-character code from RandomString, which picks each character through NextIndex using one
 * shared cryptographic random generator. Both also stamp the current IP address from the web
 * helper. InsertAccountVarification returns the plain code to its caller, because the saved record
 * holds only the hash and salt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Text;
using BRARERIX.Entity;
using BRARERIX.Entity.PasswordRecovery;
using BRARERIX.Entity.Security;
using BRARERIX.Service.Security.PWDTK_DOTNET451.PWDTK;

namespace BRARERIX.Service.Recovery
{
    public class RecoveryTokenService : IRecoveryTokenService
    {
        private IRepository<RecoveryToken> _recoveryTokenRepository;
        private IRepository<AccountVarification> _accountVarificationRepository;
        private readonly IWebHelper _webHelper;
        PasswordPolicy PwdPolicy = new PasswordPolicy(numberUpper, numberNonAlphaNumeric, numberNumeric, minPwdLength, maxPwdLength);


        public RecoveryTokenService(IRepository<RecoveryToken> recoveryTokenRepository,
            IRepository<AccountVarification> accountVarificationRepository,
            IWebHelper webHelper)
        {
            this._recoveryTokenRepository = recoveryTokenRepository;
            this._accountVarificationRepository = accountVarificationRepository;
          
            this._webHelper = webHelper;
 
        }

        #region Fields
        /// <summary>
        /// Salt and hash from the latest account verification insert; they are instance fields
        /// rather than locals, so each call overwrites the previous values.
        /// </summary>
        private byte[] _salt;
        private byte[] _hash;
        private static readonly RandomNumberGenerator random = RandomNumberGenerator.Create();
   
        # region Password Setting
        /// <summary>
        /// define number of password to use
        /// </summary>
        private const int numberUpper = 1;

        /// <summary>
        /// define number of password to use
        /// </summary>
        private const int numberNonAlphaNumeric = 1;

        /// <summary>
        /// define number of password to use
        /// </summary>
        private const int numberNumeric = 2;

        /// <summary>
        /// define minimum number of password length
        /// </summary>
        private const int minPwdLength = 6;

        /// <summary>
        /// define maximum number of password length
        /// </summary>
        private const int maxPwdLength = int.MaxValue;

        /// <summary>
        /// Iterations sets the hashing work and saltSize the salt length in bytes for PWDTK. A
        /// stored CodeNo can only be matched by hashing a code again with its stored Salt and the
        /// same iteration count, so changing iterations stops existing records from matching.
        /// </summary>
        private const int iterations = 10002;
        private const int saltSize = 66; // 528 bits - DONT CHANGE THIS
        #endregion

        #endregion
        #region Method
        private const int RandomStringLength = 5;
        /// <summary>
        /// Repeats the 36-character alphabet length times and picks one character from each copy.
        /// With length 5 that gives 36^5 = 60,466,176 possible codes, using uppercase letters and
        /// digits only.
        /// </summary>
        private static string RandomString(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            return new string(Enumerable.Repeat(chars, length)
              .Select(s => s[NextIndex(s.Length)]).ToArray());

        }

        private static int NextIndex(int count)
        {
            // Uses rejection sampling so every index is equally likely. For count 36, 256 % 36 is
            // 4, so limit is 252 and bytes 252 to 255 are drawn again; the remaining 252 values
            // give each index exactly 7 byte values under buffer[0] % count. Count must be between
            // 1 and 256: a count of 0 divides by zero, and a count above 256 makes limit 0, so the
            // loop never ends.
            int limit = 256 - (256 % count);
            byte[] buffer = new byte[1];
            do
            {
                random.GetBytes(buffer);
            } while (buffer[0] >= limit);
            return buffer[0] % count;
        }

        public IQueryable<RecoveryToken> GetAll()
        {
            return _recoveryTokenRepository.GetAll();
        }

        public IQueryable<AccountVarification> GetAllAccountVarification()
        {
            return _accountVarificationRepository.GetAll();
        }

        public RecoveryToken GetById(int id)
        {
            if (id == 0)
                return null;
            //return
            return _recoveryTokenRepository.GetById(id);
        }

        public void Insert(RecoveryToken model)
        {
            //validate
            if (model == null)
                throw new ArgumentNullException("RecoveryToken");
            // Any CodeNo or IpAddress the caller set is overwritten before insert, and the code is
            // stored in plain form.
            model.CodeNo = RandomString(RandomStringLength);

            model.IpAddress = _webHelper.GetCurrentIpAddress();
            //insert
            _recoveryTokenRepository.Insert(model);
        }

        public string InsertAccountVarification(AccountVarification model)
        {
            //validate
            if (model == null)
                throw new ArgumentNullException("RecoveryToken");
            //random salt
            _salt = PWDTK.GetRandomSalt(saltSize);

            //random chars
            string code = RandomString(RandomStringLength);

            //hash
            _hash = PWDTK.PasswordToHash(_salt, code, iterations);

            //insert
            model.CodeNo = _hash;
            // The record keeps only the hash and its salt. The page URL, referrer and UTC creation
            // time come from the current request and replace any values the caller set.
            model.Salt = _salt;
  
            model.IpAddress = _webHelper.GetCurrentIpAddress();
            model.PageUrl = _webHelper.GetThisPageUrl(true);
            model.ReferrerUrl = _webHelper.GetUrlReferrer();
            model.CreatedOnUtc = DateTime.UtcNow;

             _accountVarificationRepository.Insert(model);

            // The plain code goes back to the caller to be sent to the user, since it cannot be
            // read back from the stored record.
            return code;
        }

        public void Update(RecoveryToken model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("RecoveryToken");
            //Update
            _recoveryTokenRepository.Update(model);
        }

        public void UpdateAccountVarification(AccountVarification model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("RecoveryToken");
            //Update
            _accountVarificationRepository.Update(model);
        }

        public void Delete(RecoveryToken model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("RecoveryToken");
            //delete 
            _recoveryTokenRepository.Delete(model);

        }

        public List<RecoveryToken> Search(Expression<Func<RecoveryToken, bool>> predicate)
        {
            return _recoveryTokenRepository.Search(predicate).ToList();
        }

        public List<AccountVarification> SearchAccountVarification(Expression<Func<AccountVarification, bool>> predicate)
        {
            return _accountVarificationRepository.Search(predicate).ToList();
        }

        #endregion

    }
}
