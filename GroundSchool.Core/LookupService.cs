using System;
using System.Collections.Generic;
using System.Linq;
using GroundSchool.Core.DataModels;

namespace GroundSchool.Core
{
    /// <summary>
    /// Finds questions by the words of their text. An empty code or a test id of 0 does not restrict.
    /// </summary>
    public static class LookupService
    {
        /// <summary>
        /// At most count questions (0: any number) whose text holds every keyword, with the subject matter
        /// code and the ACS code named, in the test.
        /// </summary>
        public static Question[] GetQuestionListForCriteria(int count, List<string> keywords, string subjectMatterCode,
            string acsCode, int testId)
        {
            var questions = Find(keywords, subjectMatterCode, testId);
            if (!string.IsNullOrEmpty(acsCode))
            {
                var codes = AcsCode.GetCacheByQuestionIds(questions.Select(q => q.Id).ToArray());
                questions = questions.Where(q => string.Equals(codes[q.Id].Code, acsCode, StringComparison.OrdinalIgnoreCase));
            }

            return (count > 0 ? questions.Take(count) : questions).ToArray();
        }

        /// <summary>
        /// The questions of the chapters whose text holds every keyword, with the subject matter code, in the test.
        /// </summary>
        public static Question[] GetQuestionListForCriteria(int[] chapterIds, List<string> keywords,
            string subjectMatterCode, int testId)
        {
            return Find(keywords, subjectMatterCode, testId).Where(q => chapterIds.Contains(q.ChapterId)).ToArray();
        }

        private static IEnumerable<Question> Find(List<string> keywords, string subjectMatterCode, int testId)
        {
            var code = string.IsNullOrEmpty(subjectMatterCode)
                ? null
                : SubjectMatterCode.GetListByNames(new[] { subjectMatterCode }).FirstOrDefault();
            if (!string.IsNullOrEmpty(subjectMatterCode) && code == null)
            {
                return Enumerable.Empty<Question>();
            }

            return DSDatabase.Query<Question>("SELECT * FROM Questions ORDER BY Id")
                .Where(q => testId == 0 || q.TestId == testId)
                .Where(q => code == null || q.SubjectMatterCodeId == code.Id)
                .Where(q => keywords.All(k => (q.Text ?? string.Empty).IndexOf(k, StringComparison.OrdinalIgnoreCase) >= 0));
        }
    }
}
