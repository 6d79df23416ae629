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

			var questions = LookupService.GetQuestionListForCriteria(count, new List<string>{"ama"}, string.Empty,
			                                                         string.Empty, 0);

			Assert.That(questions.Length, Is.EqualTo(count));
		}

		[Test]
		public void LookupService_GetQuestionListForCriteria_ShouldSearchCorrectNumberOfQuestions()
		{
			var chapterIds1 = new[] { 2 };
			var numberOfQuestions1 = 69; 

			var questions1 = LookupService.GetQuestionListForCriteria(chapterIds1, new List<string>(), string.Empty,
			                                                         0);
			Assert.That(questions1.Length, Is.EqualTo(numberOfQuestions1));

			var chapterIds = new[] { 2, 3, 4 };
			var numberOfQuestions = 162;

			var questions = LookupService.GetQuestionListForCriteria(chapterIds, new List<string>(), string.Empty,
													 0);

			Assert.That(questions.Length, Is.EqualTo(numberOfQuestions));
		}
	}
}
