using System;
using System.Linq;
using GroundSchool.Core.DataModels;
using GroundSchool.Core.Extensions;

namespace GroundSchool.Core
{
    /// <summary>
    /// A question as it is asked in a study session.
    /// </summary>
    public abstract class Quiz : JsonModel
    {
        public enum StatusVariant
        {
            Informational,
            Correct,
            Incorrect
        }

        protected Quiz(Question question)
        {
            Question = question;
        }

        public Question Question { get; }

        public StatusVariant Status { get; set; }

        public int? UserAnswer { get; set; }
    }

    /// <summary>
    /// A quiz with one correct answer among its variants.
    /// </summary>
    public class SingleSelectQuiz : Quiz
    {
        public SingleSelectQuiz(Question question, StudyMode mode) : base(question)
        {
            Variants = Answer.GetListByQuestionId(question.Id);
        }

        /// <summary>
        /// The answers in the order they are shown.
        /// </summary>
        public Answer[] Variants { get; set; }

        /// <summary>
        /// The correct answer.
        /// </summary>
        public Answer Answer => Variants.FirstOrDefault(a => a.IsCorrect);

        public bool IsAnswerCorrect(int answerId)
        {
            return Answer?.Id == answerId;
        }

        public string GetStringAnswer()
        {
            return Answer?.GetText() ?? string.Empty;
        }
    }

    public static class QuizFactory
    {
        private static readonly Random Random = new Random();

        /// <summary>
        /// A quiz whose answers are ordered as the mode says: stored order, correct answer first, or
        /// shuffled; a question with locked answers keeps the stored order.
        /// </summary>
        public static Quiz GetQuizForQuestion(Question question, StudyMode mode)
        {
            var quiz = new SingleSelectQuiz(question, mode);
            if (question.LockAnswers)
            {
                return quiz;
            }

            switch (mode.ShuffleVariant)
            {
                case StudyMode.ShuffleOption.FirstIsCorrect:
                    quiz.Variants = quiz.Variants.OrderBy(a => a.IsCorrect ? 0 : 1).ToArray();
                    break;
                case StudyMode.ShuffleOption.ShuffleAll:
                    var variants = quiz.Variants.ToList();
                    lock (Random)
                        variants.Shuffle(Random.Next());
                    quiz.Variants = variants.ToArray();
                    break;
            }

            return quiz;
        }
    }

    /// <summary>
    /// One value of a results chart.
    /// </summary>
    public class ResultChartEntry : JsonModel
    {
        public ResultChartEntry(double value, string name)
        {
            Value = value;
            Name = name;
        }

        public double Value { get; }

        public string Name { get; }
    }
}
