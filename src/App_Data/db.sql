CREATE TABLE Chapter (
  ChapterId INTEGER PRIMARY KEY AUTOINCREMENT,
  Name nvarchar,
  Description nvarchar,
  ChapterNo int NOT NULL,
  SubjectClassId int NOT NULL REFERENCES SubjectClass(SubClassId)
);
CREATE TABLE Class (
  ClassId INTEGER PRIMARY KEY AUTOINCREMENT,
  Name nvarchar,
  Description nvarchar
);
CREATE TABLE ClassQuiz (
  ClassQuizId INTEGER PRIMARY KEY AUTOINCREMENT,
  Quiz_No int NOT NULL,
  StudentTeacherClass_Id int NOT NULL REFERENCES StudentTeacherClass(StudentTeacherClassId),
  Question_Id int NOT NULL REFERENCES Quiz(QuestionId)
);
CREATE TABLE Comment (
  CommentId INTEGER PRIMARY KEY AUTOINCREMENT,
  Comment nvarchar,
  Lecture_Id int NOT NULL REFERENCES Lecture(LectureId),
  "When" datetime NOT NULL,
  User_Id int NOT NULL REFERENCES UserProfile(UserId),
  Class int,
  StudentTeacherClass_Id int REFERENCES StudentTeacherClass(StudentTeacherClassId)
);
CREATE TABLE Lecture (
  LectureId INTEGER PRIMARY KEY AUTOINCREMENT,
  Name nvarchar,
  Description nvarchar,
  LectureNo int NOT NULL,
  MainTopic_Id int NOT NULL REFERENCES MainTopic(MainTopicId),
  Teacher_Id int REFERENCES UserProfile(UserId)
);
CREATE TABLE MainTopic (
  MainTopicId INTEGER PRIMARY KEY AUTOINCREMENT,
  Name nvarchar,
  Description nvarchar,
  MainTopicNo int NOT NULL,
  Chapter_Id int NOT NULL REFERENCES Chapter(ChapterId)
);
CREATE TABLE Parent (
  Id INTEGER PRIMARY KEY AUTOINCREMENT,
  ParentId int NOT NULL REFERENCES UserProfile(UserId),
  Child_Id int REFERENCES UserProfile(UserId)
);
CREATE TABLE Quiz (
  QuestionId INTEGER PRIMARY KEY AUTOINCREMENT,
  Statement nvarchar,
  Option_A nvarchar,
  Option_B nvarchar,
  Option_C nvarchar,
  Option_D nvarchar,
  Correct nvarchar,
  MainTopic_Id int NOT NULL REFERENCES MainTopic(MainTopicId)
);
CREATE TABLE Reply (
  ReplyId INTEGER PRIMARY KEY AUTOINCREMENT,
  Reply nvarchar,
  Comment_Id int NOT NULL REFERENCES Comment(CommentId),
  User_Id int NOT NULL REFERENCES UserProfile(UserId),
  "when" datetime NOT NULL
);
CREATE TABLE Result (
  ResultId INTEGER PRIMARY KEY AUTOINCREMENT,
  ObtainedMarks int NOT NULL,
  TotalMarks int NOT NULL,
  ClassQuiz_Id int NOT NULL REFERENCES ClassQuiz(ClassQuizId),
  Student_Id int NOT NULL REFERENCES UserProfile(UserId)
);
CREATE TABLE STCStudents (
  STCStudentId INTEGER PRIMARY KEY AUTOINCREMENT,
  Student_Id int NOT NULL REFERENCES UserProfile(UserId),
  STC_Id int NOT NULL REFERENCES StudentTeacherClass(StudentTeacherClassId)
);
CREATE TABLE StudentTeacherClass (
  StudentTeacherClassId INTEGER PRIMARY KEY AUTOINCREMENT,
  Teacher_Id int NOT NULL REFERENCES UserProfile(UserId),
  ClassSubjectId int NOT NULL REFERENCES SubjectClass(SubClassId)
);
CREATE TABLE Subject (
  SubjectId INTEGER PRIMARY KEY AUTOINCREMENT,
  Name nvarchar,
  Description nvarchar
);
CREATE TABLE SubjectClass (
  SubClassId INTEGER PRIMARY KEY AUTOINCREMENT,
  Class_Id int NOT NULL REFERENCES Class(ClassId),
  Subject_Id int NOT NULL REFERENCES Subject(SubjectId)
);
CREATE TABLE UserProfile (
  UserId INTEGER PRIMARY KEY AUTOINCREMENT,
  UserName nvarchar,
  Email nvarchar,
  Password nvarchar,
  ContactNo nvarchar,
  Country nvarchar,
  DateOfBirth datetime,
  Type nvarchar
);
CREATE TRIGGER SubjectClass_Delete AFTER DELETE ON SubjectClass BEGIN
  DELETE FROM Chapter WHERE SubjectClassId = OLD.SubClassId;
  DELETE FROM StudentTeacherClass WHERE ClassSubjectId = OLD.SubClassId;
END;
CREATE TRIGGER Class_Delete AFTER DELETE ON Class BEGIN
  DELETE FROM Subject WHERE SubjectId IN (SELECT Subject_Id FROM SubjectClass WHERE Class_Id = OLD.ClassId);
  DELETE FROM SubjectClass WHERE Class_Id = OLD.ClassId;
END;
CREATE TRIGGER Subject_Delete AFTER DELETE ON Subject BEGIN
  DELETE FROM SubjectClass WHERE Subject_Id = OLD.SubjectId;
END;
CREATE TRIGGER Chapter_Delete AFTER DELETE ON Chapter BEGIN
  DELETE FROM MainTopic WHERE Chapter_Id = OLD.ChapterId;
END;
CREATE TRIGGER MainTopic_Delete AFTER DELETE ON MainTopic BEGIN
  DELETE FROM Lecture WHERE MainTopic_Id = OLD.MainTopicId;
  DELETE FROM Quiz WHERE MainTopic_Id = OLD.MainTopicId;
END;
CREATE TRIGGER UserProfile_Delete AFTER DELETE ON UserProfile BEGIN
  DELETE FROM Lecture WHERE Teacher_Id = OLD.UserId;
  DELETE FROM Comment WHERE User_Id = OLD.UserId;
  DELETE FROM Reply WHERE User_Id = OLD.UserId;
  DELETE FROM StudentTeacherClass WHERE Teacher_Id = OLD.UserId;
  DELETE FROM STCStudents WHERE Student_Id = OLD.UserId;
  DELETE FROM Result WHERE Student_Id = OLD.UserId;
  DELETE FROM Parent WHERE Child_Id = OLD.UserId;
  DELETE FROM Parent WHERE ParentId = OLD.UserId;
END;
CREATE TRIGGER Lecture_Delete AFTER DELETE ON Lecture BEGIN
  DELETE FROM Comment WHERE Lecture_Id = OLD.LectureId;
END;
CREATE TRIGGER StudentTeacherClass_Delete AFTER DELETE ON StudentTeacherClass BEGIN
  DELETE FROM Comment WHERE StudentTeacherClass_Id = OLD.StudentTeacherClassId;
  DELETE FROM STCStudents WHERE STC_Id = OLD.StudentTeacherClassId;
  DELETE FROM ClassQuiz WHERE StudentTeacherClass_Id = OLD.StudentTeacherClassId;
END;
CREATE TRIGGER Comment_Delete AFTER DELETE ON Comment BEGIN
  DELETE FROM Reply WHERE Comment_Id = OLD.CommentId;
END;
CREATE TRIGGER Quiz_Delete AFTER DELETE ON Quiz BEGIN
  DELETE FROM ClassQuiz WHERE Question_Id = OLD.QuestionId;
END;
CREATE TRIGGER ClassQuiz_Delete AFTER DELETE ON ClassQuiz BEGIN
  DELETE FROM Result WHERE ClassQuiz_Id = OLD.ClassQuizId;
END;
INSERT INTO UserProfile (UserName, Email, Password, ContactNo, Country, Type) VALUES ('admin', 'admin@example.com', 'admin', '0000000000', 'Pakistan', 'Admin');
