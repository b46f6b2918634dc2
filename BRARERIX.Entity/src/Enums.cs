namespace BRARERIX.Entity
{
    // The applicant's choices are stored as ids and cast to these enums; no member names are used.
    public enum CourseEnum { }
    public enum EducationalBackGroundEnum { }
    public enum GenderEnum { }
    public enum MaritalStatusEnum { }
    public enum PostGraduateStatusEnum { }
    public enum PreferedCityEnum { }
}
