/*
 * A chapter is tied to one SubjectClass pairing through SubjectClassId, so the same subject can
 * carry different chapters in different classes; it owns its main topics.
 */
namespace Test_MVC.Models
{
    using System.Collections.Generic;
    
    public partial class Chapter
    {
        public Chapter()
        {
            this.MainTopic = new HashSet<MainTopic>();
        }
    
        public int ChapterId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int ChapterNo { get; set; }
        public int SubjectClassId { get; set; }
    
        public virtual ICollection<MainTopic> MainTopic { get; set; }
        public virtual SubjectClass SubjectClass { get; set; }
    }
}
