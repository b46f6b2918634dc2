/*
 * Links a Module to a RoundCourse with its own ModuleName, session hours and group name, which are
 * stored apart from the Module row and can differ from it.
 */
using BRARERIX.Entity;

namespace BRARERIX.Entity.RoundReference
{
    public class RoundCourseModule:BaseEntity<int>
    {
        public int RoundCourseId { get; set; }
        public virtual RoundCourse RoundCourse { get; set; }
        public int ModuleId { get; set; }
        public virtual Module Module { get; set; }
        public string ModuleName { get; set; }
        public decimal ContactSessionHours { get; set; }
        public decimal HandSessionHours { get; set; }
        public string GroupName { get; set; }
    }
}
