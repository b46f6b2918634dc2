/*
 * Flat record that gathers one examination's batch, TSP contact details, exam identifiers and
 * dates, together with per-trainee attendance rows. It does not derive from BaseEntity and
 * declares its own Id. The trainee list is created on first read, so callers can add to it without
 * a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Transaction.Invoice
{
    public class ExaminationAttendance
    {
        public int Id { get; set; }
        public int BatchId { get; set; }
        public string BatchNo { get; set; }
        public int TspId { get; set; }
        public string TspName { get; set; }
        public string TspShortName { get; set; }
        public string TspAddress { get; set; }
        public string TspBuninessDesignation { get; set; }
        public string TspBusinessContact { get; set; }
        public string TspBusinessEMail { get; set; }
        public string TspTechnicalContact { get; set; }
        public string TspTechnicalEMail { get; set; }
        public string TspPhone { get; set; }
        private List<TraineeExaminationAttendance> _traineeExaminationAttendances;
        /// <summary>
        /// The getter never returns null. When the backing field is null it creates, stores and
        /// returns a new empty list, so after setting the property to null the next read still
        /// gives Count 0.
        /// </summary>
        public List<TraineeExaminationAttendance> TraineeExaminationAttendances { get { return _traineeExaminationAttendances ?? (_traineeExaminationAttendances = new List<TraineeExaminationAttendance>()); }
            set { _traineeExaminationAttendances = value; }
        }
        public string PassMarkNote { get; set; }
        public int CourseExaminationId { get; set; }
        public string ExamNo { get; set; }
        /// <summary>
        /// ExamMonth and ExamYear are strings held apart from the DateTime ExamDate; nothing here
        /// checks that they agree.
        /// </summary>
        public string ExamMonth { get; set; }
        public string ExamYear { get; set; }
        public DateTime ExamDate { get; set; }
        public int TotalClassCount { get; set; }
    }
}
