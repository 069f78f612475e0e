/*
 * Join entity pairing one Class with one Subject under its own key, SubClassId. Chapters and
 * teacher assignments hang off the pairing rather than the subject, so content can differ per
 * class.
 */
namespace Test_MVC.Models
{
    using System.Collections.Generic;
    
    public partial class SubjectClass
    {
        public SubjectClass()
        {
            this.Chapter = new HashSet<Chapter>();
            this.StudentTeacherClass = new HashSet<StudentTeacherClass>();
        }
    
        public int SubClassId { get; set; }
        public int Class_Id { get; set; }
        public int Subject_Id { get; set; }
    
        public virtual ICollection<Chapter> Chapter { get; set; }
        public virtual Class Class { get; set; }
        public virtual ICollection<StudentTeacherClass> StudentTeacherClass { get; set; }
        public virtual Subject Subject { get; set; }
    }
}
