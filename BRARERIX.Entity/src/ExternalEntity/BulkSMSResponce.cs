/*
 * XmlSerializer shape for a bulk SMS reply whose root element is BulkSMSResponce.
 */
using System.Xml.Serialization;

namespace BRARERIX.Entity.ExternalEntity
{
    /// <summary>
    /// The ElementName values pin the XML names, so renaming a property does not break reading.
    /// Every element, StatusCode included, is read as a string, so no number parsing can fail.
    /// </summary>
    [XmlRoot(ElementName = "BulkSMSResponce")]
    public class BulkSMSResponce
    {
        [XmlElement(ElementName = "InMsgID")]
        public string InMsgID { get; set; }

        [XmlElement(ElementName = "SendFrom")]
        public string SendFrom { get; set; }

        [XmlElement(ElementName = "SendTo")]
        public string SendTo { get; set; }

        [XmlElement(ElementName = "Status")]
        public string Status { get; set; }

        [XmlElement(ElementName = "StatusCode")]
        public string StatusCode { get; set; }
    }
}
