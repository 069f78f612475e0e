/*
 * A reply by one user to one comment, with its time in when; both foreign keys are required.
 */
namespace Test_MVC.Models
{
    using System;
    
    public partial class Reply
    {
        public int ReplyId { get; set; }
        public string Reply1 { get; set; }
        public int Comment_Id { get; set; }
        public int User_Id { get; set; }
        public System.DateTime when { get; set; }
    
        public virtual Comment Comment { get; set; }
        public virtual UserProfile UserProfile { get; set; }
    }
}
