using System;

namespace BRARERIX.Entity.Users
{
    /// <summary>
    /// The login user a trainee or faculty member is linked to by Trainee.UserId (the Guid key of
    /// the membership account).
    /// </summary>
    public class ApplicationUser : BaseEntity<Guid>
    {
    }
}
