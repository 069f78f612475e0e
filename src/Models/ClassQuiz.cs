/*
 * Links one Quiz question, via Question_Id, to a StudentTeacherClass under a Quiz_No, and collects
 * the student Result rows recorded against that link. The constructor starts Result empty.
 */
namespace Test_MVC.Models
{
    using System.Collections.Generic;
    
    public partial class ClassQuiz
    {
        public ClassQuiz()
        {
            this.Result = new HashSet<Result>();
        }
    
        public int ClassQuizId { get; set; }
        public int Quiz_No { get; set; }
        public int StudentTeacherClass_Id { get; set; }
        public int Question_Id { get; set; }
    
        public virtual StudentTeacherClass StudentTeacherClass { get; set; }
        public virtual Quiz Quiz { get; set; }
        public virtual ICollection<Result> Result { get; set; }
    }
}
