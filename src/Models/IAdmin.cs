/*
 * Declares the admin operations over users, the class, subject, chapter, main topic and lecture
 * hierarchy, quiz questions, and the comments and enrollments tied to a teacher's class-subject
 * assignment. It has no access modifier, so it is internal to its assembly.
 */
using System.Collections.Generic;
using System.Web;
namespace Test_MVC.Models
{
    interface IAdmin
    {
        //API 
        bool AddSTC(string ClassName, string SubjectName, int TeacherId);
        List<UserProfile> getChilds(string Name, int id);


        //End API

        //Manage User 
        bool saveUserProfile(UserProfile c);
        /// <summary>
        /// Returns int here, whereas IAccount's method of the same name returns string.
        /// </summary>
        int validateUserProfile(UserProfile c);
        bool updateUser(UserProfile emp);
        List<UserProfile> searchUser(string s);
        UserProfile getUser(int id);
        bool DeleteUser(int id);

        //Manage Class Work 
        bool updateClass(Class emp);
        bool updateLecture(Lecture emp);
        bool checkClassAvailability(string Name);
        /// <summary>
        /// Each availability check takes the item's name followed by its ancestors' names, nearest
        /// first, ending with the class name.
        /// </summary>
        bool checkSubjectAvailability(string Name, string Class_Name);
        bool checkChapterAvailability(string Name, string Subject_Name, string Class_Name);
        bool checkMainTopicAvailability(string Name, string Chapter_Name, string Subject_Name, string Class_Name);
        bool checkLectureAvailability(string Name, string MainTopic_Name, string Chapter_Name, string Subject_Name, string Class_Name);

        // Class 
        bool DeleteClass(int id);
        List<Class> getClasses();
        Class getClassDetail(int id);
        bool AddClass(string Name, string Desc);
        SubjectClass getSubjectClassDetail(int id);
        //Subject

        List<Subject> getSubject(string className);
        bool updateSubject(Subject emp);
        Subject getSubjectDetail(int id);
        bool DeleteSubject(int id);
        bool AddSubject(string className, string subjectName, string desc);

        //MainTopic

        List<MainTopic> getMainTopic(int id);
        MainTopic getMainTopicDetail(int id);
        bool updateMainTopic(MainTopic emp);
        bool DeleteMainTopic(int id);
        /// <summary>
        /// Takes a class id alongside the chapter id, although MainTopic itself stores only
        /// Chapter_Id.
        /// </summary>
        bool AddMainTopic(int chapterId, int ClassId, string description, int MainTopicNo, string Name);


        //Quiz
        List<Quiz> getQuestions(int id);
        Quiz getQuestionDetail(int id);
        bool updateQuestion(Quiz emp);
        bool DeleteQuestion(int id);
        /// <summary>
        /// Questions is a jagged string array, while each stored Quiz row holds a statement, four
        /// options and Correct.
        /// </summary>
        bool AddQuiz(int MainTopic_Id, string[][] Questions, int QuizNo);

        //Chapter

        bool AddChapter(int classId, int subjectId, string name, string desc, int chapterNo);
        List<Chapter> getChapter();

        Chapter getChapterDetail(int id);
        bool updateChapter(Chapter cat);
        bool DeleteChapter(int id);

        //Lecture
        List<Lecture> getLecture(int id);
        bool DeleteLecture(int id);
        Lecture getLectureDetail(int id);
        List<Lecture> searchLecture(string s);

        void ApproveLecture(int LectureId);
        bool AddLecture(int mainTopicId, string url, string Desc);

        //STC
        void DeleteComment(int id);
        void DeleteReply(int id);
        void DeleteSTC(int id);
        List<STCStudents> getSTCStudents(int id);
        
    }
}
