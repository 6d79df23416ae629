/*
 * Carries the outcome of an operation as a value: a success, or a failure with an error text, with
 * Result<T> adding the value a success produces. Callers build results through the static Ok and
 * Fail methods.
 */
namespace CommonLibrary.Exceptions
{
    /// <summary>
    /// Outcome of an operation that can fail without throwing: success, or failure with an error text.
    /// </summary>
    public class Result
    {
        private const string UnknownError = "Unknown error";

        protected Result(bool isSuccess, string error)
        {
            IsSuccess = isSuccess;
            // A success always has an empty Error; a failure given a null or empty text gets
            // Unknown error instead.
            Error = isSuccess ? string.Empty : (string.IsNullOrEmpty(error) ? UnknownError : error);
        }

        public bool IsSuccess { get; }

        public bool IsFailure => !IsSuccess;

        public string Error { get; }

        public static Result Ok() => new Result(true, null);

        public static Result<T> Ok<T>(T value) => new Result<T>(value, true, null);

        public static Result Fail(string error) => new Result(false, error);

        /// <summary>
        /// A failure's Value is default(T), so null for reference types and 0 for numbers.
        /// </summary>
        public static Result<T> Fail<T>(string error) => new Result<T>(default(T), false, error);
    }

    public class Result<T> : Result
    {
        protected internal Result(T value, bool isSuccess, string error) : base(isSuccess, error)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
