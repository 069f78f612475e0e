/*
 * A subject entity. The classes that offer it are reached through SubjectClass rows, which the
 * constructor starts as an empty set.
 */
namespace Test_MVC.Models
{
    using System.Collections.Generic;
    
    public partial class Subject
    {
        public Subject()
        {
            this.SubjectClass = new HashSet<SubjectClass>();
        }
    
        public int SubjectId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<SubjectClass> SubjectClass { get; set; }
    }
}
