/*
 * Records a lab's equipment as pairs: each specification string (Processor, ClockSpeed, Ram, Hdd,
 * GraphicsMemory, Monitor) has a bool saying whether it met the requirement. The strings are free
 * text, and no comparison happens in this class.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Enlistment
{
    public class LabItemDetail : BaseEntity<int>
    {
        /// <summary>
        /// A plain int count that reads 0 when unset.
        /// </summary>
        public int Quantity { get; set; }

        public string Processor { get; set; }
        public bool ProcessRequirementMeet { get; set; }

        public string ClockSpeed { get; set; }
        public bool ClockSpeedRequirementMeet { get; set; }

        public string Ram { get; set; }
        public bool RamRequirementMeet { get; set; }

        public string Hdd { get; set; }
        public bool HddRequirementMeet { get; set; }

        /// <summary>
        /// GraphicsMemoryApplicable is the only applicability flag, and it covers only the graphics
        /// pair. Nothing here clears GraphicsMemory when the flag is false.
        /// </summary>
        public bool GraphicsMemoryApplicable { get; set; }
        public string GraphicsMemory { get; set; }
        public bool GraphicsMemoryRequirementMeet { get; set; }

        public string Monitor { get; set; }
        public bool MonitorRequirementMeet { get; set; }

        /// <summary>
        /// One-to-one link back to LabMeasurement; neither class carries a foreign key property for
        /// it.
        /// </summary>
        public virtual LabMeasurement LabMeasurement { get; set; }

    }
}
