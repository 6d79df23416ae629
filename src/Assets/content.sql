-- Test content for the content database: run after GroundSchool.Core/Database/main.sql.
-- Test 1 (PAR) holds questions 1..870 in chapters 2..22; the other tests follow in id order, test 2 in
-- chapters 3 and 1, tests 3..16 each in a chapter of its own (23..36).
INSERT INTO Settings VALUES
 ('GroupId', '1'), ('VersionName', '2026.12'), ('VersionId', '202612'), ('AudioIdEncodingData', 'A1B2C3'),
 ('DateOfRelease', '2026-12-01'), ('FamilyName', 'Ground School'), ('HomeUrl', 'http://localhost:5077/'),
 ('HomeHostName', 'localhost:5077'), ('ShareResultUrl', 'http://localhost:5077/share'), ('LicenseType', 'STANDARD'),
 ('AllowedMinutes', '150'), ('NumberOfQuestions', '60'), ('AllFiguresPdfUrl', 'http://localhost:5077/figures.pdf'),
 ('HasAudio', '1'), ('ReleaseVersion', '2026120100'), ('IsAcsCodesEnabled', '1'), ('IsSimilarQuestionsEnabled', '0'),
 ('LibraryTitle', 'Library'),
 ('MenuItems', 'MENU_ICON_1|PREPARE_TO_TEST_TITLE|PREPARE_FOR_TEST_ACTION' || char(10) ||
  'MENU_ICON_2|LIBRARY_TITLE|LIBRARY_ACTION' || char(10) || 'MENU_ICON_3|CALCULATOR_TITLE|CALCULATOR_ACTION|WIN');

INSERT INTO Groups (Id, Abbreviation) VALUES (1, 'PVT'), (2, 'SPT'), (3, 'REC'), (4, 'IFR'), (5, 'COM'), (6, 'CFI'),
 (7, 'CFII'), (8, 'MEI'), (9, 'ATP'), (10, 'FOI'), (11, 'AGI'), (12, 'IGI'), (13, 'FE'), (14, 'AMT'), (15, 'RPA');
UPDATE Groups SET Title = Abbreviation || ' Questions';

INSERT INTO Tests (Id, GroupId, Abbreviation) VALUES (1, 1, 'PAR'), (2, 1, 'PAV'), (3, 1, 'PAW'), (4, 1, 'PAX'),
 (5, 1, 'PAY'), (6, 1, 'PAZ'), (7, 1, 'PBA'), (8, 1, 'PBB'), (9, 1, 'PBC'), (10, 1, 'PBD'), (11, 1, 'PBE'),
 (12, 1, 'PBF'), (13, 1, 'PBG'), (14, 1, 'PBH'), (15, 1, 'PBI'), (16, 1, 'PBJ');
UPDATE Tests SET Title = 'Test ' || Abbreviation;

INSERT INTO Chapters (Id, Title) WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 36)
 SELECT i, 'Chapter ' || i FROM n;

INSERT INTO SubjectMatterCodes WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 268)
 SELECT 881 + i, printf('PLT%03d', i), 'Subject ' || i FROM n;

CREATE TEMP TABLE Counts (Id INTEGER PRIMARY KEY, Cnt INTEGER);
INSERT INTO Counts VALUES (1, 870), (2, 831), (3, 528), (4, 548), (5, 673), (6, 747), (7, 750), (8, 587), (9, 769),
 (10, 770), (11, 874), (12, 789), (13, 785), (14, 636), (15, 701), (16, 451);
-- Test 1's chapters 2..22 and their question counts.
CREATE TEMP TABLE ChapterCounts (Id INTEGER PRIMARY KEY, Cnt INTEGER);
INSERT INTO ChapterCounts VALUES (2, 69), (3, 44), (4, 4), (5, 30), (6, 51), (7, 53), (8, 50), (9, 52), (10, 55),
 (11, 20), (12, 41), (13, 39), (14, 54), (15, 49), (16, 61), (17, 15), (18, 53), (19, 20), (20, 50), (21, 13), (22, 47);

INSERT INTO Questions (Id, TestId, ChapterId, Text)
 WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < (SELECT MAX(Cnt) FROM Counts)),
 t AS (SELECT Id, Cnt, (SELECT COALESCE(SUM(Cnt), 0) FROM Counts c WHERE c.Id < Counts.Id) AS Offset FROM Counts),
 ch AS (SELECT Id, (SELECT SUM(Cnt) FROM ChapterCounts c WHERE c.Id <= ChapterCounts.Id) AS Last FROM ChapterCounts)
 SELECT t.Offset + n.i, t.Id,
  CASE WHEN t.Id = 1 THEN (SELECT MIN(Id) FROM ch WHERE Last >= n.i)
       WHEN t.Id = 2 THEN (CASE WHEN n.i <= 45 THEN 3 ELSE 1 END) ELSE 20 + t.Id END,
  'Question ' || (t.Offset + n.i) || ': ' || CASE (t.Offset + n.i) % 4 WHEN 0 THEN 'Which airspace applies?'
   WHEN 1 THEN 'Which weather report applies?' WHEN 2 THEN 'How does density altitude change performance?'
   ELSE 'Which damage must be reported?' END
 FROM t JOIN n ON n.i <= t.Cnt;

-- Questions 153 and 197 belong in chapter 3; two of its questions take their place in chapter 6.
UPDATE Questions SET ChapterId = CASE WHEN Id IN (153, 197) THEN 3 ELSE 6 END WHERE Id IN (70, 71, 153, 197);
-- 237 of test 1's questions (in chapters 2..16) have a figure, none with a colour key.
UPDATE Questions SET Explanation = 'Explanation of question ' || Id, SubjectMatterCodeId = 882 + (Id + 114) % 268,
 Figure = CASE WHEN Id <= 672 AND (Id % 3 = 0 OR Id < 20) THEN 'figure' || Id || '.png' END,
 LockAnswers = (Id = 5280);

-- Three answers a question, ids 3q-2..3q; the correct one moves with the question id.
INSERT INTO Answers WITH RECURSIVE k(j) AS (SELECT 0 UNION ALL SELECT j + 1 FROM k WHERE j < 2)
 SELECT 3 * q.Id - 2 + k.j, q.Id, CASE WHEN k.j = q.Id % 3 THEN 'Answer' ELSE 'Wrong answer ' || k.j END, k.j = q.Id % 3
 FROM Questions q, k;

INSERT INTO Library VALUES
 (237, 0, 'Regulations', 'Federal regulations', 'FAA', 1),
 (238, 0, 'Handbooks', 'FAA handbooks', 'FAA', 1),
 (1, 237, 'Federal Aviation Regulations (CFR Part 14)', 'Title 14 of the Code of Federal Regulations', 'eCFR', 0),
 (2, 238, 'Aeronautical Knowledge', 'Handbook of aeronautical knowledge', 'FAA-H-8083-25', 0);
INSERT INTO QuestionReferences SELECT Id, Id, 1, '14 CFR Part ' || (Id % 100 + 1) FROM Questions;

INSERT INTO AcsCodes VALUES (250, 0, 'PA.I', 'Preflight Preparation'), (255, 250, 'PA.I.A', 'Pilot Qualifications'),
 (256, 250, 'PA.I.B', 'Airworthiness Requirements'), (257, 250, 'PA.I.C', 'Weather Information');
INSERT INTO QuestionAcsCodes SELECT Id, 255 + (Id - 1) % 3 FROM Questions WHERE Id <= 6;
INSERT INTO QuestionAcsCodes VALUES (1774, 257);
