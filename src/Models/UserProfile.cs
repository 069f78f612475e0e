/*
 * Represents a user of any role, with contact details and every relationship a user takes part in.
 */
namespace Test_MVC.Models
{
    using System;
    using System.Collections.Generic;
    
    public partial class UserProfile
    {
        /// <summary>
        /// Starting each collection as an empty HashSet lets a new user have related rows added
        /// without null checks.
        /// </summary>
        public UserProfile()
        {
            this.Comment = new HashSet<Comment>();
            this.Lecture = new HashSet<Lecture>();
            this.Parent = new HashSet<Parent>();
            this.Parent1 = new HashSet<Parent>();
            this.Reply = new HashSet<Reply>();
            this.Result = new HashSet<Result>();
            this.STCStudents = new HashSet<STCStudents>();
            this.StudentTeacherClass = new HashSet<StudentTeacherClass>();
        }
    
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Compared by exact equality against the stored value in Account.validateUserProfile.
        /// </summary>
        public string Password { get; set; }
        public string ContactNo { get; set; }
        public string Country { get; set; }
        public Nullable<System.DateTime> DateOfBirth { get; set; }
        /// <summary>
        /// Role text. Account.validateUserProfile returns it at login, and STC.getStudentsName
        /// selects users whose Type is "Student".
        /// </summary>
        public string Type { get; set; }
    
        public virtual ICollection<Comment> Comment { get; set; }
        public virtual ICollection<Lecture> Lecture { get; set; }
        /// <summary>
        /// Parent and Parent1 are two separate relationships to the Parent table, matching that
        /// entity's two UserProfile references.
        /// </summary>
        public virtual ICollection<Parent> Parent { get; set; }
        public virtual ICollection<Parent> Parent1 { get; set; }
        public virtual ICollection<Reply> Reply { get; set; }
        public virtual ICollection<Result> Result { get; set; }
        public virtual ICollection<STCStudents> STCStudents { get; set; }
        public virtual ICollection<StudentTeacherClass> StudentTeacherClass { get; set; }
    }
}
