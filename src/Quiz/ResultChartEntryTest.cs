/*
 * A ResultChartEntry built from zero and a name is serialized, and the test Json helper must
 * accept the output as valid JSON.
 */
using NUnit.Framework;
using GroundSchool.Core;
using GroundSchool.Test.Utils;

namespace GroundSchool.Test.Quiz
{
	[TestFixture]
	public class ResultChartEntryTest
	{
		[Test]
		public void ResultChartEntry_ToJson_ProducesValidJson()
		{
			var entry = new ResultChartEntry(0, "name");

			Assert.That(Json.IsValid(entry.ToJson()), Is.True);
		}
	}
}
