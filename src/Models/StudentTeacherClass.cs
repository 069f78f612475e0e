/*
 * Assigns a teacher, via Teacher_Id, to one class-subject pairing, via ClassSubjectId, and gathers
 * the enrollments, comments and quiz links that belong to that assignment.
 */
namespace Test_MVC.Models
{
    using System.Collections.Generic;
    
    public partial class StudentTeacherClass
    {
        public StudentTeacherClass()
        {
            this.ClassQuiz = new HashSet<ClassQuiz>();
            this.Comment = new HashSet<Comment>();
            this.STCStudents = new HashSet<STCStudents>();
        }
    
        public int StudentTeacherClassId { get; set; }
        public int Teacher_Id { get; set; }
        /// <summary>
        /// References SubjectClass, whose own key is named SubClassId.
        /// </summary>
        public int ClassSubjectId { get; set; }
    
        public virtual ICollection<ClassQuiz> ClassQuiz { get; set; }
        public virtual ICollection<Comment> Comment { get; set; }
        public virtual ICollection<STCStudents> STCStudents { get; set; }
        public virtual SubjectClass SubjectClass { get; set; }
        public virtual UserProfile UserProfile { get; set; }
    }
}
