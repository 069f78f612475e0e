/*
 * One multiple-choice question under a main topic, keyed by QuestionId. The four option texts and
 * the Correct value are stored as strings, and ClassQuiz rows reference the question to place it
 * in a class quiz.
 */
namespace Test_MVC.Models
{
    using System.Collections.Generic;
    
    public partial class Quiz
    {
        public Quiz()
        {
            this.ClassQuiz = new HashSet<ClassQuiz>();
        }
    
        public int QuestionId { get; set; }
        public string Statement { get; set; }
        public string Option_A { get; set; }
        public string Option_B { get; set; }
        public string Option_C { get; set; }
        public string Option_D { get; set; }
        public string Correct { get; set; }
        public int MainTopic_Id { get; set; }
    
        public virtual ICollection<ClassQuiz> ClassQuiz { get; set; }
        public virtual MainTopic MainTopic { get; set; }
    }
}
