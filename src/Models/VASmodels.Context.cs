/*
 * Gives the application one Entity Framework context whose sets query and save each entity type,
 * with the model defined outside this class rather than built from code conventions.
 */
namespace Test_MVC.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    public class VASdb : DbContext
    {
        /// <summary>
        /// Looks up the connection string named VASdb in the application configuration.
        /// </summary>
        public VASdb()
            : base("name=VASdb")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Blocks code-first model building; reaching here means the connection string supplied
            // no model metadata.
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<Chapter> Chapter { get; set; }
        public DbSet<Class> Class { get; set; }
        public DbSet<ClassQuiz> ClassQuiz { get; set; }
        public DbSet<Comment> Comment { get; set; }
        public DbSet<Lecture> Lecture { get; set; }
        public DbSet<MainTopic> MainTopic { get; set; }
        public DbSet<Quiz> Quiz { get; set; }
        public DbSet<Reply> Reply { get; set; }
        public DbSet<Subject> Subject { get; set; }
        public DbSet<SubjectClass> SubjectClass { get; set; }
        public DbSet<Result> Result { get; set; }
        public DbSet<UserProfile> UserProfile { get; set; }
        public DbSet<StudentTeacherClass> StudentTeacherClass1 { get; set; }
        public DbSet<Parent> Parent { get; set; }
    }
}
