/*
 * Enrollment row joining a student, by Student_Id, to a StudentTeacherClass, by STC_Id;
 * STC.AddSTCStudents creates these.
 */
namespace Test_MVC.Models
{
    public partial class STCStudents
    {
        public int STCStudentId { get; set; }
        public int Student_Id { get; set; }
        public int STC_Id { get; set; }
    
        public virtual UserProfile UserProfile { get; set; }
        public virtual StudentTeacherClass StudentTeacherClass { get; set; }
    }
}
