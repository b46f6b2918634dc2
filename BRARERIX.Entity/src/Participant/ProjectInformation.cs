/*
 * Supplies fixed text constants for the project name and consultant details; [NotMapped] keeps the
 * class out of the database mapping.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Participant
{
    [NotMapped]
    public class ProjectInformation
    {
        public const string PROJECT_NAME = "Sample Learning Grant Scheme";
        public const string PROJECT_CONSULTANT = "Northwind Advisory Group";
        public const string CONSULTANT_DESIGNATION = "Project Consultant";
    }
}
