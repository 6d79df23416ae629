using System.Net;
using System.Text;
using GroundSchool.Core.DataModels;

namespace GroundSchool.Core
{
    /// <summary>
    /// The HTML that explains a question; links use the given URL scheme, plain text when it is blank.
    /// </summary>
    public static class Explanation
    {
        public static string ForQuestion(Question question, string scheme)
        {
            var html = new StringBuilder();
            html.Append("<p>").Append(Encode(question.Explanation)).Append("</p>");
            foreach (var reference in Reference.GetListByQuestionId(question.Id))
            {
                html.Append("<p>");
                if (string.IsNullOrWhiteSpace(scheme))
                {
                    html.Append(Encode(reference.Text));
                }
                else
                {
                    html.Append($"<a href=\"{scheme}://library/{reference.LibraryId}\">{Encode(reference.Text)}</a>");
                }
                html.Append("</p>");
            }

            return html.ToString();
        }

        public static string ForQuiz(SingleSelectQuiz quiz, string scheme)
        {
            return $"<p>{Encode(quiz.Question.Text)}</p><p><b>{Encode(quiz.GetStringAnswer())}</b></p>"
                   + ForQuestion(quiz.Question, scheme);
        }

        /// <summary>
        /// The explanation with a link to report an issue with the question.
        /// </summary>
        public static string GetQuestionReview(SingleSelectQuiz quiz, string scheme)
        {
            return ForQuiz(quiz, scheme)
                   + $"<p><a href=\"{Setting.HomeUrl}sendissue.asp?qid={quiz.Question.Id}&qa={quiz.GetHashCode()}\">Report an issue</a></p>";
        }

        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text ?? string.Empty);
        }
    }
}
