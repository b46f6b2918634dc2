/*
 * Lookup row for a lab item: a Name plus an integer sortNo, built on BaseEntity<int>.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Enlistment
{
    public class LabItem : BaseEntity<int>
    {
        public int sortNo { get; set; }
        public string Name { get; set; }
    }
}
