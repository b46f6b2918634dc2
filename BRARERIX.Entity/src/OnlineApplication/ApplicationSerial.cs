/*
 * Declares no members of its own; everything it has comes from BaseEntity<long>.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.OnlineApplication
{
    public class ApplicationSerial : BaseEntity<long> 
    {
        
    }
}
