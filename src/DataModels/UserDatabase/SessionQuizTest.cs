/*
 * Saves a study session's quizzes to the user database under session id 1 with
 * SessionQuiz.UpdateQuizes, reads them back with QuizesForSession for the same study mode, and
 * checks how many were kept. Which quizzes are kept depends on the study mode and on each quiz's
 * Status and UserAnswer. Every test writes to and clears the same session id, so the fixture is
 * marked NonParallelizable and each test ends with RemoveAllForSession(1).
 */
using System.Collections.Generic;
using GroundSchool.Core;
using GroundSchool.Core.DataModels;
using GroundSchool.Core.DataModels.UserDatabase;
using NUnit.Framework;

namespace GroundSchool.Test.DataModels.UserDatabase
{
	[TestFixture]
	[NonParallelizable]
	public class SessionQuizTest
	{
		[Test]
		public void SessionQuiz_UpdateQuizes_SavesQuizes()
		{
			// With IntroductionMode and no Status or answer set, both quizzes are expected back.
			var learningMode = new IntroductionMode();

			SessionQuiz.UpdateQuizes(new StudySession
			{
				StudyMode = learningMode,
				Quizes = new List<Core.Quiz>
				{
					new SingleSelectQuiz(new Question{Id = 153}, learningMode),
					new SingleSelectQuiz(new Question{Id = 197}, learningMode),
				}
			}, 1);

			// The same mode object is passed in when reading, because QuizesForSession takes the
			// study mode along with the session id.
			Assert.That(SessionQuiz.QuizesForSession(1, learningMode).Count, Is.EqualTo(2));
			
			SessionQuiz.RemoveAllForSession(1);
		}

		[Test]
		public void SessionQuiz_RemoveAllForSession_RemovesQuizes()
		{
			var learningMode = new IntroductionMode();

			SessionQuiz.UpdateQuizes(new StudySession
			{
				StudyMode = learningMode,
				Quizes = new List<Core.Quiz>
				{
					new SingleSelectQuiz(new Question{Id = 153}, learningMode),
					new SingleSelectQuiz(new Question{Id = 197}, learningMode),
				}
			}, 1);

			Assert.That(SessionQuiz.QuizesForSession(1, learningMode).Count, Is.EqualTo(2));
			
			SessionQuiz.RemoveAllForSession(1);

			// After RemoveAllForSession, the read for session 1 must come back with no quizzes.
			Assert.That(SessionQuiz.QuizesForSession(1, learningMode).Count, Is.EqualTo(0));
		}

		[Test]
		public void SessionQuiz_UpdateQuizes_ForContinuouslyModesShouldNotSaveUnsolvedQuizes()
		{
			var learningMode = new Study1Mode();

			// Study1Mode gets a mix of statuses, two Informational, one Correct and one Incorrect,
			// and three of the four are expected to be saved.
			var session = new StudySession
			{
				StudyMode = learningMode,
				Quizes = new List<Core.Quiz>
				{
					new SingleSelectQuiz(new Question{Id = 153}, learningMode) {Status = Core.Quiz.StatusVariant.Informational },
					new SingleSelectQuiz(new Question{Id = 197}, learningMode) {Status = Core.Quiz.StatusVariant.Informational },
					new SingleSelectQuiz(new Question{Id = 459}, learningMode) {Status = Core.Quiz.StatusVariant.Correct },
					new SingleSelectQuiz(new Question{Id = 467}, learningMode) {Status = Core.Quiz.StatusVariant.Incorrect },
				}
			};

			SessionQuiz.UpdateQuizes(session, 1);

			Assert.That(SessionQuiz.QuizesForSession(1, learningMode).Count, Is.EqualTo(3));
			
			SessionQuiz.RemoveAllForSession(1);
		}

		[Test]
		public void SessionQuiz_UpdateQuizes_ForUntilEachCorrectOnceModeShouldNotSaveWrongQuizes()
		{
			var learningMode = new LearningMode();

			// All four quizzes have an answer and none is Incorrect, and LearningMode is expected
			// to save two of them.
			var quiz1 = new SingleSelectQuiz(new Question { Id = 153 }, learningMode) { Status = Core.Quiz.StatusVariant.Informational, UserAnswer = 1 };
			var quiz2 = new SingleSelectQuiz(new Question { Id = 197 }, learningMode) { Status = Core.Quiz.StatusVariant.Informational, UserAnswer = 1 };
			var quiz3 = new SingleSelectQuiz(new Question { Id = 459 }, learningMode) { Status = Core.Quiz.StatusVariant.Correct, UserAnswer = 1 };
			var quiz4 = new SingleSelectQuiz(new Question { Id = 467 }, learningMode) { Status = Core.Quiz.StatusVariant.Correct, UserAnswer = 1 };
			
			var session = new StudySession
			{
				StudyMode = learningMode,
				Quizes = new List<Core.Quiz> { quiz1, quiz2, quiz3, quiz4 }
			};

			SessionQuiz.UpdateQuizes(session, 1);
			
			Assert.That(SessionQuiz.QuizesForSession(1, learningMode).Count, Is.EqualTo(2));
			
			SessionQuiz.RemoveAllForSession(1);
		}

		[Test]
		public void SessionQuiz_UpdateQuizes_ForUntilEachCorrectOnceModeShouldNotSaveQuizesWithoutAnswers()
		{
			var learningMode = new LearningMode();

			var quiz1 = new SingleSelectQuiz(new Question { Id = 153 }, learningMode) { Status = Core.Quiz.StatusVariant.Informational, UserAnswer = 1 };
			var quiz2 = new SingleSelectQuiz(new Question { Id = 197 }, learningMode) { Status = Core.Quiz.StatusVariant.Informational, UserAnswer = 1 };
			// These two quizzes have no UserAnswer; in LearningMode they are expected to be left
			// out, so two of the four are saved.
			var quiz3 = new SingleSelectQuiz(new Question { Id = 459 }, learningMode) { Status = Core.Quiz.StatusVariant.Informational };
			var quiz4 = new SingleSelectQuiz(new Question { Id = 467 }, learningMode) { Status = Core.Quiz.StatusVariant.Informational };
		
			var session = new StudySession
			{
				StudyMode = learningMode,
				Quizes = new List<Core.Quiz> { quiz1, quiz2, quiz3, quiz4 }
			};

			SessionQuiz.UpdateQuizes(session, 1);
			
			Assert.That(SessionQuiz.QuizesForSession(1, learningMode).Count, Is.EqualTo(2));
			
			SessionQuiz.RemoveAllForSession(1);
		}
	}
}
