/*
 * A comment on a lecture by a user, time-stamped by When, with its replies held in Reply.
 */
namespace Test_MVC.Models
{
    using System;
    using System.Collections.Generic;
    
    public partial class Comment
    {
        public Comment()
        {
            this.Reply = new HashSet<Reply>();
        }
    
        public int CommentId { get; set; }
        public string Comment1 { get; set; }
        public int Lecture_Id { get; set; }
        public System.DateTime When { get; set; }
        public int User_Id { get; set; }
        /// <summary>
        /// Class and StudentTeacherClass_Id are nullable, so a comment can exist on a lecture
        /// without any class assignment. Lecture_Id and User_Id are non-nullable and always need a
        /// value.
        /// </summary>
        public Nullable<int> Class { get; set; }
        public Nullable<int> StudentTeacherClass_Id { get; set; }
    
        public virtual StudentTeacherClass StudentTeacherClass { get; set; }
        public virtual Lecture Lecture { get; set; }
        public virtual ICollection<Reply> Reply { get; set; }
        public virtual UserProfile UserProfile { get; set; }
    }
}
