/*
 * LookupService must return the expected number of questions, both when a count is requested with
 * a string criterion and when whole chapters are selected.
 */
using NUnit.Framework;
using GroundSchool.Core;
using System.Collections.Generic;

namespace GroundSchool.Test.Services
{
	[TestFixture]
	public class LookupServiceTest
	{
		[Test]
		public void ShouldSearchCorrectNumberOfQuestions()
		{
			var count = 2;

			// Asks for two questions with the string list holding "ama"; the length must equal the
			// requested count, so at least two stored questions must match.
			var questions = LookupService.GetQuestionListForCriteria(count, new List<string>{"ama"}, string.Empty,
			                                                         string.Empty, 0);

			Assert.That(questions.Length, Is.EqualTo(count));
		}

		[Test]
		public void LookupService_GetQuestionListForCriteria_ShouldSearchCorrectNumberOfQuestions()
		{
			var oneChapterIds = new[] { 2 };
			// 69 and 162 are the stored question counts for chapter 2 alone and for chapters 2 to
			// 4 together, so changing the question data changes these expectations.
			var oneChapterQuestionCount = 69; 

			var oneChapterQuestions = LookupService.GetQuestionListForCriteria(oneChapterIds, new List<string>(), string.Empty,
			                                                         0);
			Assert.That(oneChapterQuestions.Length, Is.EqualTo(oneChapterQuestionCount));

			var chapterIds = new[] { 2, 3, 4 };
			var numberOfQuestions = 162;

			var questions = LookupService.GetQuestionListForCriteria(chapterIds, new List<string>(), string.Empty,
													 0);

			Assert.That(questions.Length, Is.EqualTo(numberOfQuestions));
		}
	}
}
