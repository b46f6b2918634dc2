/*
 * One lab at an enlistment site: its number, door label, length and breadth, picture ids and
 * layout, with a one-to-one LabItemDetail for its equipment. TspEnlistmentSiteId is stored beside
 * the TspEnlistmentSite navigation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity;

namespace BRARERIX.Entity.Enlistment
{
    public class LabMeasurement : BaseEntity<int>
    {
        public TspEnlistmentSite TspEnlistmentSite { get; set; }
        public int TspEnlistmentSiteId { get; set; }

        public int LabNo { get; set; }
        public string IdentifyingLabelOnDoor { get; set; }

        /// <summary>
        /// Length and LengthInch are separate decimals; neither is derived from the other here, and
        /// the same holds for Breadth and BreadthInch.
        /// </summary>
        public decimal Length { get; set; }
        public decimal LengthInch { get; set; }

        public decimal Breadth { get; set; }
        public decimal BreadthInch { get; set; }

        /// <summary>
        /// Picture ids are non-nullable ints, so they read 0 when left unset.
        /// </summary>
        public int BackRowPictureId { get; set; }
        public int InstructorPictureId { get; set; }

        public Int16 LayoutId { get; set; }

        /// <summary>
        /// Deleted flag with a nullable DeleteDate beside it; nothing in this class keeps the two
        /// consistent.
        /// </summary>
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public virtual LabItemDetail LabItemDetail { get; set; }
    }
}
