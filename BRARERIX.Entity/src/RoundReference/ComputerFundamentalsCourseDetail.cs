/*
 * Lists one numbered line of a round course's computer fundamentals content, with a SerialNo,
 * description, ContactSessionHours and HandSessionHours.
 */
namespace BRARERIX.Entity.RoundReference
{
    public class ComputerFundamentalsCourseDetail : BaseEntity<int>
    {
        public int RoundCourseId { get; set; }
        public virtual RoundCourse RoundCourse { get; set; }
        public int SerialNo { get; set; }
        public string Description { get; set; }
        public decimal ContactSessionHours { get; set; }
        public decimal HandSessionHours { get; set; }
    }
}
