using CommonLibrary.Extensions;

namespace GroundSchool.Core
{
    /// <summary>
    /// Gives a model its JSON form as an instance member.
    /// </summary>
    public abstract class JsonModel
    {
        public string ToJson()
        {
            return StringExtensions.ToJson(this);
        }
    }
}
