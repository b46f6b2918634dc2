/*
 * Tests the recovery token and permission services. Recovery tokens are stored per user with a
 * code the service generates. Account verification inserts return the plain code while storing a
 * salted hash of it, which the test recomputes with PWDTK. The permission test creates membership
 * roles named by Guids and expects a user's permissions to come only from the roles that user is
 * in.
 */
using System;
using System.Linq;
using System.Web.Security;
using BRARERIX.Entity.PasswordRecovery;
using BRARERIX.Entity.Security;
using BRARERIX.Service.Recovery;
using BRARERIX.Service.Security;
using BRARERIX.Service.Security.PWDTK_DOTNET451.PWDTK;
using Xunit;

namespace BRARERIX.Tests
{
    public class SecurityTests : TestDatabase
    {
        [Fact]
        public void RecoveryCodesAreIssuedPerUserAndVerificationCodesKeptOnlyAsHashes()
        {
            var service = Resolve<IRecoveryTokenService>();
            var first = Guid.NewGuid();
            // The code "mine" given here is replaced on insert: the stored CodeNo is five
            // upper-case letters or digits. The token given no code also gets one.
            service.Insert(new RecoveryToken { UserId = first, TokenNo = Guid.NewGuid(), ExpiredOn = DateTime.Now.AddHours(1), CodeNo = "mine" });
            service.Insert(new RecoveryToken { UserId = Guid.NewGuid(), TokenNo = Guid.NewGuid(), ExpiredOn = DateTime.Now.AddHours(1) });
            // The returned code is the plain value and only its hash is stored. So the check below
            // hashes the code again with the stored salt and compares the result with CodeNo.
            var code = service.InsertAccountVarification(new AccountVarification { AccountId = "a@example.com", ExpiredOn = DateTime.Now.AddHours(1) });
            service.InsertAccountVarification(new AccountVarification { AccountId = "b@example.com", ExpiredOn = DateTime.Now.AddHours(1) });

            Assert.Matches("^[A-Z0-9]{5}$", service.Search(x => x.UserId == first).Single().CodeNo);
            Assert.Equal(2, service.GetAll().Count(x => x.CodeNo.Length == 5));
            service.Delete(service.Search(x => x.UserId == first).Single());
            Assert.Empty(service.Search(x => x.UserId == first));
            var stored = service.SearchAccountVarification(x => x.AccountId == "a@example.com").Single();
            Assert.Equal(66, stored.Salt.Length);
            Assert.Equal(PWDTK.PasswordToHash(stored.Salt, code, 10002), stored.CodeNo);
            Assert.Equal("http://localhost/", stored.PageUrl);
            Assert.Null(service.GetById(0));
            Assert.Throws<ArgumentNullException>(() => service.InsertAccountVarification(null));
        }

        [Fact]
        public void PermissionsOfAUserComeFromTheRolesTheUserIsIn()
        {
            var granted = Guid.NewGuid();
            var other = Guid.NewGuid();
            var user = Membership.CreateUser("officer1", "Secret#123");
            foreach (var role in new[] { granted, other })
                Roles.CreateRole(role.ToString());
            Roles.AddUserToRole("officer1", granted.ToString());
            var service = Resolve<IPermissionService>();
            var read = new PermissionRecord { Name = "Read", SystemName = "Read", Category = "Batch" };
            var write = new PermissionRecord { Name = "Write", SystemName = "Write", Category = "Batch" };
            service.Insert(read);
            service.Insert(write);
            service.Insert(new PermissionRecord { Name = "Pay", SystemName = "Pay", Category = "Invoice" });
            Add(new PermissionRecord_CustomerRole { PermissionRecordId = read.Id, RoleId = granted });
            Add(new PermissionRecord_CustomerRole { PermissionRecordId = write.Id, RoleId = other });

            // officer1 is only in the granted role, so of Read and Write only Read, which is
            // linked to that role, is returned. Pay has no role link at all.
            Assert.Equal(new[] { "Read" }, service.PermissionRecordByUserId((Guid)user.ProviderUserKey).Select(x => x.SystemName));
            // An unknown user gives null rather than an empty list.
            Assert.Null(service.PermissionRecordByUserId(Guid.NewGuid()));
            Assert.Equal(2, service.Search(x => x.Category == "Batch").Count());
            Assert.Null(service.GetById(0));
        }
    }
}
