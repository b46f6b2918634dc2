/*
 * Required lab item specification for one TspEnlistmentSetup. Its six spec strings share their
 * names with LabItemDetail's fields, but no comparison between them is made here.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity;

namespace BRARERIX.Entity.Enlistment
{
    public class TspLabItemSetup : BaseEntity<int>
    {
        public int TspEnlistmentSetupId { get; set; }
        public virtual TspEnlistmentSetup TspEnlistmentSetup { get; set; }

        /// <summary>
        /// TypeId is a bare int with no navigation property.
        /// </summary>
        public int TypeId { get; set; }

        public string Processor { get; set; }
        public string ClockSpeed { get; set; }
        public string Ram { get; set; }
        public string Hdd { get; set; }
        public string GraphicsMemory { get; set; }
        public string Monitor { get; set; }
    }
}
