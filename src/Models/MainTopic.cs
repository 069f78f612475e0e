/*
 * A main topic belongs to one chapter through Chapter_Id and holds both its lectures and its quiz
 * questions. The constructor starts both collections empty, so a new topic can take children at
 * once.
 */
namespace Test_MVC.Models
{
    using System.Collections.Generic;
    
    public partial class MainTopic
    {
        public MainTopic()
        {
            this.Lecture = new HashSet<Lecture>();
            this.Quiz = new HashSet<Quiz>();
        }
    
        public int MainTopicId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int MainTopicNo { get; set; }
        public int Chapter_Id { get; set; }
    
        public virtual Chapter Chapter { get; set; }
        public virtual ICollection<Lecture> Lecture { get; set; }
        public virtual ICollection<Quiz> Quiz { get; set; }
    }
}
