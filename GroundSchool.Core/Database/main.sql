-- Schema of the content database (main.db), published read-only with each app.
CREATE TABLE Settings (Name TEXT PRIMARY KEY, Value TEXT);
CREATE TABLE Groups (Id INTEGER PRIMARY KEY, Abbreviation TEXT NOT NULL, Title TEXT, IsUpdated INTEGER NOT NULL DEFAULT 0);
CREATE TABLE Tests (Id INTEGER PRIMARY KEY, GroupId INTEGER NOT NULL REFERENCES Groups(Id), Abbreviation TEXT NOT NULL, Title TEXT);
CREATE TABLE Chapters (Id INTEGER PRIMARY KEY, Title TEXT);
CREATE TABLE SubjectMatterCodes (Id INTEGER PRIMARY KEY, Name TEXT NOT NULL, Description TEXT);
CREATE TABLE Questions (
    Id INTEGER PRIMARY KEY,
    TestId INTEGER NOT NULL REFERENCES Tests(Id),
    ChapterId INTEGER NOT NULL REFERENCES Chapters(Id),
    SubjectMatterCodeId INTEGER REFERENCES SubjectMatterCodes(Id),
    Text TEXT NOT NULL,
    Explanation TEXT,
    Figure TEXT,
    ColorKey INTEGER NOT NULL DEFAULT 0,
    LockAnswers INTEGER NOT NULL DEFAULT 0);
CREATE INDEX QuestionsByTest ON Questions (TestId);
CREATE TABLE Answers (Id INTEGER PRIMARY KEY, QuestionId INTEGER NOT NULL REFERENCES Questions(Id), Text TEXT NOT NULL, IsCorrect INTEGER NOT NULL);
CREATE INDEX AnswersByQuestion ON Answers (QuestionId);
CREATE TABLE Library (Id INTEGER PRIMARY KEY, ParentId INTEGER NOT NULL, Title TEXT NOT NULL, Description TEXT, Source TEXT, IsSection INTEGER NOT NULL);
CREATE TABLE QuestionReferences (Id INTEGER PRIMARY KEY, QuestionId INTEGER NOT NULL REFERENCES Questions(Id), LibraryId INTEGER REFERENCES Library(Id), Text TEXT);
CREATE INDEX ReferencesByQuestion ON QuestionReferences (QuestionId);
CREATE TABLE AcsCodes (Id INTEGER PRIMARY KEY, ParentId INTEGER NOT NULL, Code TEXT NOT NULL, Description TEXT);
CREATE TABLE QuestionAcsCodes (QuestionId INTEGER PRIMARY KEY REFERENCES Questions(Id), AcsCodeId INTEGER NOT NULL REFERENCES AcsCodes(Id));
