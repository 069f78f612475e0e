/*
 * Links a ParentId to an optional Child_Id, with two separate UserProfile navigations for the two
 * references.
 */
namespace Test_MVC.Models
{
    using System;
    
    public partial class Parent
    {
        public int Id { get; set; }
        public int ParentId { get; set; }
        public Nullable<int> Child_Id { get; set; }
    
        public virtual UserProfile UserProfile { get; set; }
        public virtual UserProfile UserProfile1 { get; set; }
    }
}
