/*
 * Implements the admin data operations over the school content hierarchy (class → subject via
 * SubjectClass → chapter → main topic → lecture and quiz) and over user profiles, using a single
 * Entity Framework context. Lookups by name walk down this hierarchy one level at a time,
 * resolving each name to a key before querying the next level. Most single-row lookups use First,
 * so a missing row surfaces as InvalidOperationException to the caller; only DeleteLecture and
 * DeleteChapter report absence with false. Every write calls SaveChanges straight away, so each
 * public method commits its own changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.Entity;
namespace Test_MVC.Models
{

    /// <summary>
    /// Holds one context for the whole instance, so entities read by one method stay tracked and
    /// are seen by later calls on the same object.
    /// </summary>
    public class Admin : IAdmin
    {

        /// <summary>
        /// Shared by every method; nothing here disposes it, so its lifetime and its tracked
        /// entities last as long as this Admin instance.
        /// </summary>
        db ctx = new db();
        /// <summary>
        /// Resolves the class name to its id, then the subject name among that class's subjects,
        /// then the SubjectClass row linking the two, and stores that row's id with the teacher in
        /// a new StudentTeacherClass; throws InvalidOperationException if any name has no match.
        /// </summary>
        public bool AddSTC(string ClassName, string SubjectName, int TeacherId)
        {
            StudentTeacherClass stc = new StudentTeacherClass();
            int classId = ctx.Class.First(z => z.Name == ClassName).ClassId;
            // Looks for the subject only among subjects linked to this class, so a subject with
            // the same name attached only to another class is not matched.
            int subId = ctx.SubjectClass.Where(x => x.Class_Id == classId).Select(x => x.Subject).First(y=>y.Name == SubjectName).SubjectId;
            stc.ClassSubjectId = ctx.SubjectClass.First(x => x.Class_Id == classId && x.Subject_Id == subId).SubClassId;
            stc.Teacher_Id = TeacherId;
            ctx.StudentTeacherClass.Add(stc);
            ctx.SaveChanges();
            return true;

        }
        //Function will return all the students in the class who's stc id is id
        public List<STCStudents> getSTCStudents(int id)
        {
            // Returns an empty list when no STCStudents row has this STC id.
            return ctx.STCStudents.Where(x => x.STC_Id == id).ToList();
        }
        /// <summary>
        /// Returns students not yet linked to the parent with this id whose user name contains
        /// Name, ignoring case.
        /// </summary>
        public List<UserProfile> getChilds(string Name, int id)
        {
            var re = ctx.UserProfile.Where(x => x.Type == "Student").ToList();
            List<UserProfile> c = new List<UserProfile>();
            // Collects the user profiles already attached to this parent; these are the students
            // left out of the result.
            var v = ctx.Parent.Where(x => x.ParentId == id).Select(x => x.UserProfile).ToList();
            foreach (var x in re)
            {
                Boolean found = false;
                foreach (UserProfile x1 in v)
                {
                    if (x1.UserId == x.UserId)
                    { 
                        found = true;
                        break; 
                    }
                }
                // The inner loop compares UserId values, so a student is excluded when any
                // attached profile has the same id; for example, with students 4, 7 and 9 where 7
                // is attached, only 4 and 9 remain.
                if (!found) 
                {
                   c.Add(x);
                }
            }
            // Reuses re for the name-filtered output; the list of all students is no longer needed
            // at this point.
            re = new List<UserProfile>();
            foreach (var x in c)
            {
                // Lowercasing both sides makes the match case-insensitive, so Name "al" matches
                // user name "SALLY".
                string p = x.UserName.ToLower();
                string a = Name.ToLower();
                
                if (p.Contains(a))
                {
                    re.Add(x);
                }
            }
            return re;
        }
        /// <summary>
        /// Loads every user profile into memory and keeps those whose Country, Email or UserName
        /// contains s, with a case-sensitive match.
        /// </summary>
        public List<UserProfile> searchUser(string s)
        {
            IEnumerable<UserProfile> c = ctx.UserProfile.ToList();
            List<UserProfile> d = new List<UserProfile>();
            foreach (UserProfile p in c)
            {
                if (p.Country.Contains(s) || p.Email.Contains(s) || p.UserName.Contains(s))
                    d.Add(p);
            }
            return d;
        }
        public bool DeleteUser(int id)
        {
            // First throws InvalidOperationException when no user has this id, so nothing is
            // removed in that case.
            UserProfile p = ctx.UserProfile.First(x => x.UserId == id);
            ctx.UserProfile.Remove(p);
            ctx.SaveChanges();
            return true;
        }
        /// <summary>
        /// Returns 0 when no profile matches both UserName and Password, 2 when the match has Type
        /// "Admin", and 1 for any other match.
        /// </summary>
        public int validateUserProfile(UserProfile p)
        {
            UserProfile u = null;
            try
            {
                u = ctx.UserProfile.First(x => x.UserName == p.UserName && x.Password == p.Password);
                // Stores the matched user id in the session before the type check, so admins and
                // other users both leave an Id behind.
                HttpContext.Current.Session["Id"] = u.UserId;
            }
            catch (InvalidOperationException)
            {
                // Clears any earlier Id so a failed login does not leave a previous user's session
                // identity in place.
                HttpContext.Current.Session["Id"] = null;
                return 0;
            }
            // The comparison is exact and case-sensitive, so a Type of "admin" gets 1.
            if (u.Type == "Admin")
            {
                return 2;
            }
            return 1;
        }
        public bool saveUserProfile(UserProfile p)
        {
            // The profile is inserted as given; any key value is left to the database mapping.
            ctx.UserProfile.Add(p);
            ctx.SaveChanges();
            return false;
        }

        /// <summary>
        /// Attaching as Modified writes every mapped column of emp, so fields left unset on the
        /// object overwrite stored values; if ctx already tracks a different object with the same
        /// key, EF throws InvalidOperationException.
        /// </summary>
        public bool updateUser(UserProfile emp)
        {
            // Mark the record as modified to update the database
            ctx.Entry(emp).State = EntityState.Modified;
            // Save the changes to the database
            ctx.SaveChanges();
            // Return false if the changes are saved successfully
            return false;

        }

        public UserProfile getUser(int id)
        {
            // Throws InvalidOperationException when no user has this id.
            return ctx.UserProfile.First(x => x.UserId == id);
        }

        
        public List<Lecture> getLecture(int id)
        {
            // Returns every lecture under the given main topic, or an empty list when there are
            // none.
            var c = ctx.Lecture.Where(x=>x.MainTopic_Id ==id).Select(x => x);
            return c.ToList();
            
        }

        public Lecture getLectureDetail(int id)
        {
            return ctx.Lecture.First(x => x.LectureId == id);
        }

        public List<Lecture> searchLecture(string s)
        {
            List<Lecture> c = new List<Lecture>();
            return c;
        }
        public bool AddLecture(int mainTopicId, string url, string Desc)
        {
            // The url argument is stored in Lecture.Name, which is the field
            // checkLectureAvailability compares against.
            Lecture lecture = new Lecture();
            lecture.MainTopic_Id = mainTopicId;
            lecture.Name = url;
            lecture.Description = Desc;
            ctx.Lecture.Add(lecture);
            ctx.SaveChanges();

            return false;
        }

        public bool DeleteLecture(int id)
        {
            // FirstOrDefault lets a missing lecture return false instead of throwing.
            Lecture lecture = ctx.Lecture.FirstOrDefault(x => x.LectureId == id);
            if (lecture == null) { return false; }
            ctx.Lecture.Remove(lecture);
            ctx.SaveChanges();
            return true;
        }
        public void ApproveLecture(int LectureId)
        {
            Lecture lecCheck = ctx.Lecture.First(x => x.LectureId == LectureId);
            // Flips the sign of LectureNo: a value of -3 becomes 3, and calling this again turns
            // it back into -3; a LectureNo of 0 stays 0.
            lecCheck.LectureNo = lecCheck.LectureNo*-1;
             ctx.Entry(lecCheck).State = EntityState.Modified;
            ctx.SaveChanges();
           
        }


        /// <summary>
        /// Returns true when a lecture with this Name exists under the main topic, chapter, subject
        /// and class given by name, resolving each name to its key one level at a time.
        /// </summary>
        public bool checkLectureAvailability(string Name, string MainTopic_Name, string Chapter_Name, string Subject_Name, string Class_Name)
        {

            Class classs = ctx.Class.First(x => x.Name == Class_Name);

            //List of subjects corresponding to class_id = classs.CLassId
            List<Subject> subjects = ctx.SubjectClass.Where(x => x.Class_Id == classs.ClassId).Select(x => x.Subject).ToList();

            //Used to store the subject_id of subject_name = Subject_name
            int id = 0;


            //Iterating over subjects to find subject_id
            foreach (Subject sub in subjects)
            {
                // If no subject matches, id stays 0 and the SubjectClass lookup that follows
                // throws InvalidOperationException.
                if (sub.Name == Subject_Name)
                {
                    id = sub.SubjectId;
                    break;
                }
            }

            //getting subject_Class_id of that subject and that class
            id = ctx.SubjectClass.First(x => x.Subject_Id == id && x.Class_Id == classs.ClassId).SubClassId;

            //list of chaptsers correspoding to that subject_Class id
            List<Models.Chapter> chapters = ctx.Chapter.Where(x => x.SubjectClassId == id).ToList();
            // Reset so that, when no chapter matches, the main topic query searches Chapter_Id 0
            // rather than reusing the SubjectClass id.
            id = 0;

            //iterating over the chapters to check if chapter name matches that of required chapter's name
            foreach (Chapter c in chapters)
            {
                if (c.Name == Chapter_Name)
                {
                    id = c.ChapterId;
                    break;
                }
                
            }
            // Only main topics of the matched chapter are searched; if no chapter matched, this
            // uses id 0.
            List<Models.MainTopic> mainTopics = ctx.MainTopic.Where(x => x.Chapter_Id == id).ToList();
            id = 0;
            foreach (MainTopic p in mainTopics)
            {
                if (p.Name == MainTopic_Name)
                {
                    id = p.MainTopicId;
                    break;
                }

            }
            // Lecture names are compared exactly, so a name differing only in case is reported as
            // absent.
            List<Models.Lecture> lectures = ctx.Lecture.Where(x => x.MainTopic_Id == id).ToList();
            foreach (Lecture l in lectures)
            {
                if (l.Name == Name)
                {
                    return true;
                }

            }



            return false;

        }
        public bool checkClassAvailability(string Name)
        {
            // Loads all classes and compares names exactly; an empty table yields false.
            IEnumerable<Class> classes = ctx.Class.ToList();
            foreach (Class c in classes)
            {
                if (c.Name == Name)
                    return true;
            }
            return false;
        }
        public bool updateClass(Class emp)
        {
            // Mark the record as modified to update the database
            ctx.Entry(emp).State = EntityState.Modified;
            // Save the changes to the database
            ctx.SaveChanges();
            // Return false if the changes are saved successfully
            return false;

        }
        public bool updateLecture(Lecture emp)
        {
            // Mark the record as modified to update the database
            ctx.Entry(emp).State = EntityState.Modified;
            // Save the changes to the database
            ctx.SaveChanges();
            // Return false if the changes are saved successfully
            return false;

        }

        /// <summary>
        /// No duplicate check is done here; checkClassAvailability is the separate name test.
        /// </summary>
        public bool AddClass(string Name, string Desc)
        {
            Class c = new Class();
            c.Description = Desc;
            c.Name = Name;
            ctx.Class.Add(c);
            ctx.SaveChanges();
            return false;
        }
        //Return type of this function is bool
        public bool DeleteClass(int id)
        {
            // Throws InvalidOperationException when no class has this id.
            Class classToDelete = ctx.Class.First(x => x.ClassId == id);
            ctx.Class.Remove(classToDelete);
            ctx.SaveChanges();
            return true;
        }

        /*
         * Return the list of classes that are present in the Database
         */
        public List<Class> getClasses()
        {
            return ctx.Class.ToList();
        }
        /*
         * Return the Class Corresponding to the class_id
         */
        public Class getClassDetail(int id)
        {
            return ctx.Class.First(x => x.ClassId == id);
        }
        //Return the boolean if the Subject is present in the class
        public bool checkSubjectAvailability(string Name, string Class_Name)
        {

            // Throws InvalidOperationException when Class_Name matches no class, rather than
            // returning false.
            Class classes = ctx.Class.First(x => x.Name == Class_Name);

            //Subject corresponding to class
            List<Subject> subjects = ctx.SubjectClass.Where(x => x.Class_Id == classes.ClassId).Select(x => x.Subject).ToList();
            foreach (Subject s in subjects)
            {
                if (s.Name == Name)
                    return true;
            }
            return false;

        }

        /*
         * Return all the Subjects in a class, where class name is passed
         */
        public List<Subject> getSubject(string className)
        {
            Class classes = ctx.Class.First(x => x.Name == className);

            // Subjects are reached through the SubjectClass link rows, so only subjects attached
            // to this class are returned.
            List<Subject> subjects = ctx.SubjectClass.Where(x => x.Class_Id == classes.ClassId).Select(x => x.Subject).ToList();
            return subjects;

        }
        //Return the subject corresponding to the Subject_Id
        public Subject getSubjectDetail(int id)
        {
            return ctx.Subject.First(x => x.SubjectId == id);
        }
        //Return the Subject_Class with the sub_class_id = id
        public SubjectClass getSubjectClassDetail(int id)
        {
            SubjectClass sc = ctx.SubjectClass.First(x => x.SubClassId == id);
            return sc;
        }
        public bool updateSubject(Subject emp)
        {
            // Mark the record as modified to update the database
            ctx.Entry(emp).State = EntityState.Modified;
            // Save the changes to the database
            ctx.SaveChanges();
            // Return false if the changes are saved successfully
            return false;

        }
        public bool DeleteSubject(int id)
        {
            Subject subject = ctx.Subject.First(x => x.SubjectId == id);
            ctx.Subject.Remove(subject);
            ctx.SaveChanges();
            return true;
        }
        /*
         * Add the subject to the datbase
         * Function takes class name,subject name and description of subject to be added
         * Returns a boolean regarding success 
         * While Adding, it will also add to SubjectClass table
         */
        public bool AddSubject(string className, string subjectName, string desc)
        {
            // Creates the subject and its SubjectClass link together so that the new subject is
            // attached to the named class.
            SubjectClass s = new SubjectClass();
            Subject subject = new Subject();
            subject.Name = subjectName;
            subject.Description = desc;
            s.Class_Id = ctx.Class.First(x => x.Name == className).ClassId;
            // Linking by navigation property lets EF fill the link's Subject_Id from the new
            // subject's key during the same SaveChanges.
            s.Subject = subject;
            ctx.Subject.Add(subject);
            ctx.SubjectClass.Add(s);
            // One SaveChanges inserts both rows, so the subject and its class link are committed
            // together.
            ctx.SaveChanges();
            return false;
        }

        /*
         * Get all the Mainoics that corresond to the chapter id passed
         */
        public List<MainTopic> getMainTopic(int id)
        {
            // Returns an empty list when the chapter has no main topics.
            var re = ctx.MainTopic.Where(x => x.Chapter_Id == id).Select(x => x);
            return re.ToList();
        }
        /*
         * Get the MainTopic corresonsing to the primary key passed
         */
        public MainTopic getMainTopicDetail(int id)
        {

            MainTopic mainTopic = ctx.MainTopic.First(x => x.MainTopicId == id);
            return mainTopic;
        }
        /*
         * Update the MainTopic in the database
         */
        public bool updateMainTopic(MainTopic emp)
        {
            // Mark the record as modified to update the database
            ctx.Entry(emp).State = EntityState.Modified;
            // Save the changes to the database
            ctx.SaveChanges();
            // Return false if the changes are saved successfully
            return false;

        }
        /*
         * Deletes the MainTopic which has the primary key as id. 
         */
        public bool DeleteMainTopic(int id)
        {
            MainTopic MainTopic = ctx.MainTopic.First(x => x.MainTopicId == id);
            ctx.MainTopic.Remove(MainTopic);
            ctx.SaveChanges();
            return true;
        }
        /*
         * Add a MainTopic to the chapter whose primary key is passed
         */
        public bool AddMainTopic(int chapterId, int ClassId, string description,int MainTopicNo, string Name)
        {
            // Looks up the chapter first, so an unknown chapterId throws InvalidOperationException
            // before anything is added.
            Chapter c = ctx.Chapter.First(x => x.ChapterId == chapterId);
            MainTopic m = new MainTopic();
            m.Name = Name;
            m.Chapter_Id = c.ChapterId;
            m.Description = description;
            m.MainTopicNo = MainTopicNo;
            ctx.MainTopic.Add(m);
            ctx.SaveChanges();
            return false;
        }
        /*
         * Returns the Boolean regarding the presence of a maintopic
         * Passed the class name, subject name and Chapter_Name along with the name of the MainTopic
         */
        public bool checkMainTopicAvailability(string Name, string Chapter_Name, string Subject_Name, string Class_Name)
        {
            // Same drill-down as checkLectureAvailability but stops at main topics; an unknown
            // class name or subject name throws InvalidOperationException.
            Class classs = ctx.Class.First(x => x.Name == Class_Name);

            //List of subjects corresponding to class_id = classs.CLassId
            List<Subject> subjects = ctx.SubjectClass.Where(x => x.Class_Id == classs.ClassId).Select(x => x.Subject).ToList();

            //Used to store the subject_id of subject_name = Subject_name
            int id = 0;


            //Iterating over subjects to find subject_id
            foreach (Subject s in subjects)
            {
                if (s.Name == Subject_Name)
                {
                    id = s.SubjectId;
                    break;
                }
            }

            //getting subject_Class_id of that subject and that class
            id = ctx.SubjectClass.First(x => x.Subject_Id == id && x.Class_Id == classs.ClassId).SubClassId;

            //list of chaptsers correspoding to that subject_Class id
            List<Models.Chapter> chapters = ctx.Chapter.Where(x => x.SubjectClassId == id).ToList();
            // Reset so that an unmatched chapter name searches Chapter_Id 0 instead of the
            // SubjectClass id still held in id.
            id = 0;

            //iterating over the chapters to check if chapter name matches that of required chapter's name
            foreach (Chapter c in chapters)
            {
                if (c.Name == Chapter_Name)
                {
                    id = c.ChapterId;
                    break;
                }
            }
            // Main topic names are compared exactly, including case.
            List<Models.MainTopic> mainTopics = ctx.MainTopic.Where(x => x.Chapter_Id == id).ToList();
            foreach (MainTopic m in mainTopics)
            {
                if (m.Name == Name)
                {
                    return true;
                }

            }
            return false;


        }

        /*
         * Get the questions that correspond to the primary key passed
         */
        public List<Quiz> getQuestions(int id)
        {
            // Returns every quiz question stored under this main topic.
            var re = ctx.Quiz.Where(x => x.MainTopic_Id == id).Select(x => x);
            return re.ToList();
        }
        /*
         * Get the Quiz corresponding to the primary key
         */
        public Quiz getQuestionDetail(int id)
        {

            Quiz Quiz = ctx.Quiz.First(x => x.QuestionId == id);
            return Quiz;
        }
        /*
         * Update the question in the database
         */
        public bool updateQuestion(Quiz emp)
        {
            // Mark the record as modified to update the database
            ctx.Entry(emp).State = EntityState.Modified;
            // Save the changes to the database
            ctx.SaveChanges();
            // Return false if the changes are saved successfully
            return false;

        }
        public bool DeleteQuestion(int id)
        {
            // Throws InvalidOperationException when no question has this id.
            Quiz Quiz = ctx.Quiz.First(x => x.QuestionId == id);
            ctx.Quiz.Remove(Quiz);
            ctx.SaveChanges();
            return true;
        }
        /*
         * Add all the questions to the db which are passed in the string array
         * Description of Questions are as:
         * Index 0: Statement/ Question
         * 1: Option A
         * 2: option B
         * 3 : Option C
         * 4: Option D
         * 5: Correct Answer
         */
        public bool AddQuiz(int MainTopic_Id, string[][] Questions, int QuizNo)
        {
            // Each inner array must hold at least six entries in the order described above,
            // otherwise indexing throws IndexOutOfRangeException; the exception occurs before
            // SaveChanges, so none of the questions are saved.
            foreach (string[] j in Questions)
            {
                Quiz CreatedQuestion = new Quiz();
                CreatedQuestion.MainTopic_Id = MainTopic_Id;
                CreatedQuestion.Statement = j[0];
                CreatedQuestion.Option_A = j[1];
                CreatedQuestion.Option_B = j[2];
                CreatedQuestion.Option_C = j[3];
                CreatedQuestion.Option_D = j[4];
                // Correct is stored as given, with no check that it matches one of the four
                // options.
                CreatedQuestion.Correct = j[5];

                ctx.Quiz.Add(CreatedQuestion);
            }
            // Saving once after the loop commits all questions of the batch together.
            ctx.SaveChanges();
            return false;
        }

        /*
         * Function returns all the chapters in the database
         */
        public List<Chapter> getChapter()
        {
            return ctx.Chapter.ToList();
        }
        /*
         * Function returns the chapter detail corresonsed to the primary key passed
         */
        public Chapter getChapterDetail(int id)
        {

            return ctx.Chapter.First(x => x.ChapterId == id);
        }
        /*
         * Update the chapter like the database
         */
        public bool updateChapter(Chapter cat)
        {
            // Writes every mapped column of cat, the same pattern as the other update methods.
            ctx.Entry(cat).State = EntityState.Modified;
            ctx.SaveChanges();
            return false;

        }
        /*
         * Delete the chapter
         */
        public bool DeleteChapter(int id)
        {
            // Unlike most lookups here, a missing chapter gives false instead of an exception.
            Chapter chapter = ctx.Chapter.FirstOrDefault(x => x.ChapterId == id);
            if (chapter == null) { return false; }
            ctx.Chapter.Remove(chapter);
            ctx.SaveChanges();
            return true;
        }
        //Takes Class_Id, Subject_Id, ChapterName, description (of chapter) and ChapterNo
        public bool AddChapter(int classId, int subjectId, string name, string desc,int chapterNo)
        {
            // The chapter is attached to the SubjectClass row joining the two ids; throws
            // InvalidOperationException if that subject is not linked to that class.
            SubjectClass subjectClass = ctx.SubjectClass.First(x => x.Class_Id == classId && x.Subject_Id == subjectId);
            Chapter chap = new Chapter();
            chap.Name = name;
            chap.Description = desc;
            chap.SubjectClassId = subjectClass.SubClassId;
            chap.ChapterNo = chapterNo;
            ctx.Chapter.Add(chap);
            ctx.SaveChanges();

            return false;
        }
        /*
         * Checks the availability of the chapter by drilling down through its class and subject
         */
        public bool checkChapterAvailability(string Name, string Subject_Name, string Class_Name)
        {
            Class classs = ctx.Class.First(x => x.Name == Class_Name);
            // Reads subjects through the class's SubjectClass navigation collection, where the
            // other availability checks query ctx.SubjectClass directly.
            List<Subject> subjects = classs.SubjectClass.Select(x => x.Subject).ToList();
            int id = 0;
            foreach (var s in subjects)
            {
                // Calling Equals on Subject_Name means the comparison is exact and case-sensitive.
                if (Subject_Name.Equals(s.Name))
                {
                    id = s.SubjectId;
                    break;
                }
            }
            // If no subject matched, id is still 0 and this First throws
            // InvalidOperationException.
            id = ctx.SubjectClass.First(x => x.Subject_Id == id && x.Class_Id == classs.ClassId).SubClassId;
            List<Chapter> a = ctx.Chapter.Where(x => x.SubjectClassId == id).ToList();
            foreach (var c in a)
            {
                if (c.Name == Name)
                {
                    return true;
                }
            }
            return false;
        }
        public void DeleteComment(int id)
        {
            // Throws InvalidOperationException when no comment has this id.
            Comment p = ctx.Comment.First(c => c.CommentId == id);
            ctx.Comment.Remove(p);
            ctx.SaveChanges();
            
        }
        public void DeleteReply(int id)
        {
            // Throws InvalidOperationException when no reply has this id.
            Reply p = ctx.Reply.First(c => c.ReplyId == id);
            ctx.Reply.Remove(p);
            ctx.SaveChanges();
          
        }
        public void DeleteSTC(int id)
        {
            // Removes the StudentTeacherClass link row created by AddSTC; throws
            // InvalidOperationException when the id is unknown.
            StudentTeacherClass p = ctx.StudentTeacherClass.First(c => c.StudentTeacherClassId == id);
            ctx.StudentTeacherClass.Remove(p);
            ctx.SaveChanges();

        }
    }
}
