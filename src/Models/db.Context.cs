/*
 * Entity Framework context exposing one DbSet per table for the models here.
 */
namespace Test_MVC.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class db : DbContext
    {
        /// <summary>
        /// Reads the connection string named db from the application configuration.
        /// </summary>
        public db()
            : base("name=db")
        {
        }
    
        /// <summary>
        /// Throwing here means Code First model building is never used. The mapping must come from
        /// the model metadata in the connection string, and Entity Framework raises this exception
        /// if it would otherwise build a model from these classes.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<Chapter> Chapter { get; set; }
        public DbSet<Class> Class { get; set; }
        public DbSet<ClassQuiz> ClassQuiz { get; set; }
        public DbSet<Comment> Comment { get; set; }
        public DbSet<Lecture> Lecture { get; set; }
        public DbSet<MainTopic> MainTopic { get; set; }
        public DbSet<Parent> Parent { get; set; }
        public DbSet<Quiz> Quiz { get; set; }
        public DbSet<Reply> Reply { get; set; }
        public DbSet<Result> Result { get; set; }
        public DbSet<STCStudents> STCStudents { get; set; }
        public DbSet<StudentTeacherClass> StudentTeacherClass { get; set; }
        public DbSet<Subject> Subject { get; set; }
        public DbSet<SubjectClass> SubjectClass { get; set; }
        public DbSet<UserProfile> UserProfile { get; set; }
    }
}
