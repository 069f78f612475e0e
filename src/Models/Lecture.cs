/*
 * A lecture under one main topic, with the comments made on it.
 */
namespace Test_MVC.Models
{
    using System;
    using System.Collections.Generic;
    
    public partial class Lecture
    {
        public Lecture()
        {
            this.Comment = new HashSet<Comment>();
        }
    
        public int LectureId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int LectureNo { get; set; }
        public int MainTopic_Id { get; set; }
        /// <summary>
        /// Nullable, so a lecture can exist with no teacher, in which case the UserProfile
        /// navigation stays null.
        /// </summary>
        public Nullable<int> Teacher_Id { get; set; }
    
        public virtual ICollection<Comment> Comment { get; set; }
        public virtual UserProfile UserProfile { get; set; }
        public virtual MainTopic MainTopic { get; set; }
    }
}
