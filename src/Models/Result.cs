/*
 * A student's marks on one ClassQuiz row, stored as integer ObtainedMarks out of TotalMarks, for
 * example 7 of 10.
 */
namespace Test_MVC.Models
{
    public partial class Result
    {
        public int ResultId { get; set; }
        public int ObtainedMarks { get; set; }
        public int TotalMarks { get; set; }
        public int ClassQuiz_Id { get; set; }
        public int Student_Id { get; set; }
    
        public virtual ClassQuiz ClassQuiz { get; set; }
        public virtual UserProfile UserProfile { get; set; }
    }
}
