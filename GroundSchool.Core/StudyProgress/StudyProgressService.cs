using System;
using System.Collections.Generic;
using System.Linq;
using GroundSchool.Core.Contracts.Services;
using GroundSchool.Core.DataModels;
using GroundSchool.Core.DataModels.UserDatabase;

namespace GroundSchool.Core.StudyProgress
{
    /// <summary>
    /// The score (percent correct) of each chapter of a test.
    /// </summary>
    public class StudyProgressResult : JsonModel
    {
        public int TestId { get; set; }

        public List<ResultChartEntry> Entries { get; set; }
    }

    /// <summary>
    /// The series a progress chart shows: one a chapter.
    /// </summary>
    public class ProgressSeriesDescriptor : JsonModel
    {
        public int TestId { get; set; }

        public string[] Series { get; set; }
    }

    /// <summary>
    /// Scores from the answered quizzes that the user database holds (those of other devices arrive there
    /// through the sync service). Chapters are "ALLCHAPTERS" or chapter ids separated by commas.
    /// </summary>
    public class StudyProgressService : IStudyProgressService
    {
        public const string AllChapters = "ALLCHAPTERS";

        private readonly ISyncCloudService syncCloudService;

        public StudyProgressService(ISyncCloudService syncCloudService)
        {
            this.syncCloudService = syncCloudService;
        }

        /// <summary>
        /// The percentage of correct answers to the chapter's questions of the test; -1 with no answers.
        /// </summary>
        public int GetScoreForChapter(int chapterId, int testId)
        {
            return Score(AnswersByChapter(testId, 0), chapterId);
        }

        /// <summary>
        /// The score of each chapter over its last results (0: all of them).
        /// </summary>
        public StudyProgressResult GetStudyProgress(string chapters, int testId, int lastResults)
        {
            var answers = AnswersByChapter(testId, lastResults);
            return new StudyProgressResult
            {
                TestId = testId,
                Entries = Chapters(chapters, testId).Select(c => new ResultChartEntry(Score(answers, c.Id), c.Title)).ToList()
            };
        }

        public ProgressSeriesDescriptor GetProgressSeriesDescriptor(string chapters, int testId)
        {
            return new ProgressSeriesDescriptor
            {
                TestId = testId,
                Series = Chapters(chapters, testId).Select(c => c.Title).ToArray()
            };
        }

        private static Chapter[] Chapters(string chapters, int testId)
        {
            return chapters == AllChapters
                ? Chapter.ChaptersContainingQuestions(testId)
                : Chapter.GetList(chapters.Split(',').Select(int.Parse).ToArray());
        }

        private static Dictionary<int, List<SessionQuiz>> AnswersByChapter(int testId, int lastResults)
        {
            var chapterOf = Question.Filter(new QuestionFilter[0], testId).ToDictionary(q => q.Id, q => q.ChapterId);
            return SessionQuiz.Answered()
                .Where(a => chapterOf.ContainsKey(a.QuestionId))
                .GroupBy(a => chapterOf[a.QuestionId])
                .ToDictionary(g => g.Key, g => (lastResults > 0 ? g.Skip(Math.Max(0, g.Count() - lastResults)) : g).ToList());
        }

        private static int Score(Dictionary<int, List<SessionQuiz>> answers, int chapterId)
        {
            if (!answers.TryGetValue(chapterId, out var list) || list.Count == 0)
            {
                return -1;
            }
            return (int)Math.Round(100.0 * list.Count(a => a.Status == Quiz.StatusVariant.Correct) / list.Count);
        }
    }
}
