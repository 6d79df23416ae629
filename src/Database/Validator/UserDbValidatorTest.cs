/*
 * Checks UserDbValidator.Validate on two inputs. An empty name must fail, and
 * DataManager.UserDbName must succeed. The second test therefore needs the user database to be
 * present where the tests run.
 */
using GroundSchool.Core;
using GroundSchool.Core.Database.Validation;
using NUnit.Framework;

namespace GroundSchool.Test.Database.Validator
{
    [TestFixture]
    public class UserDbValidatorTest
    {
        [Test]
        public void UserDbValidator_DatabaseNotExists_ReturnsError()
        {
            var result = UserDbValidator.Validate(string.Empty);
            
            Assert.That(result.IsSuccess, Is.False);
        }
        
        [Test]
        public void UserDbValidator_DatabaseValid_ReturnsSuccess()
        {
            var result = UserDbValidator.Validate(DataManager.UserDbName);
            
            Assert.That(result.IsSuccess, Is.True);
        }
    }
}
