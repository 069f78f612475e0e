/*
 * Manages the students enrolled in a teacher's class-subject assignment and looks up the subjects
 * offered for a class, using one context per STC object.
 */
using System.Collections.Generic;
using System.Linq;
namespace Test_MVC.Models
{
    interface IClass
    {
        List<Subject> getSubject(string className);
        List<UserProfile> getStudentsName(string name,int stcId);
        int AddSTCStudents(string Name, int stcId);
    }
    public class STC:IClass
    {
        private db ctx = new db();

        public int AddSTCStudents(string Name,int stcId)
        {
            var x = new STCStudents();
            x.STC_Id = stcId;
            // Matches the username exactly and case-sensitively. Returns 0 when no user has this
            // name; otherwise returns the enrollment count for stcId after the insert, so adding
            // to a group of two returns 3. Nothing here checks whether the student is already
            // enrolled.
            UserProfile student = (from c in ctx.UserProfile where c.UserName == Name select c).FirstOrDefault();
            if (student == null) return 0;
            x.Student_Id = student.UserId;
            ctx.STCStudents.Add(x);
            ctx.SaveChanges();
            return ctx.STCStudents.Where(s=>s.STC_Id==stcId).Count();
        }
        public List<Subject> getSubject(string className)
        {
            // First throws InvalidOperationException when no class has this name.
            var classes = (from x in ctx.Class where x.Name == className select x).First();
            
            List<Subject> x2 = (from x in ctx.SubjectClass where x.Class_Id==classes.ClassId select x.Subject).ToList();
            return x2;
        }

        public List<UserProfile> getStudentsName(string name, int stcId)
        {
            // Keeps Student-type users not yet enrolled in stcId, then filters them by
            // case-insensitive substring. The name "an" keeps "Anna" and "Dan"; an empty name
            // keeps all of them, and a null name throws.
            var x =(from s in ctx.UserProfile where s.Type=="Student" select s).ToList();
            List<UserProfile> Match = new List<UserProfile>();
            var assignedStudents = (from c in ctx.STCStudents where c.STC_Id == stcId select c).ToList();
            foreach (var i in x)
            {
                bool flag = false;
                foreach (var j in assignedStudents)
                {
                    if(j.Student_Id==i.UserId)
                    {
                        flag = true;
                        break;
                    }
                }
                if(flag==false)
                {
                    Match.Add(i);
                }
            }
            x = new List<UserProfile>();
            foreach (var i in Match)
            {
                var t=i.UserName.ToLower();
                var p = name.ToLower();
                if( t.Contains(p))
                {
                    x.Add(i);
                }
            }
            return x;
        }
    }
}
