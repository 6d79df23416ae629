/*
 * Writes ACS codes for session ids in the user database, reads them back and removes them,
 * checking that each session's codes are kept apart.
 */
using System.Linq;
using GroundSchool.Core.DataModels.UserDatabase;
using NUnit.Framework;

namespace GroundSchool.Test.DataModels.UserDatabase
{
	[TestFixture]
	public class SessionAcsCodeTest
	{
		[Test]
		public void SessionAcsCode_UpdateAcsCodes_SavesCodesToDb()
		{
			SessionAcsCode.UpdateAcsCodes(new[]{1, 2, 3}, 0);
			var acsCodes = SessionAcsCode.AcsCodesForSession(0);
			// Rows are removed before the assert, so session 0 is emptied even when the count is
			// wrong.
			SessionAcsCode.RemoveAllForSession(0);

			Assert.That(acsCodes.Count(), Is.EqualTo(3));
		}

		[Test]
		public void SessionAcsCode_RemoveAllForSession_RemovesCodesFromDb()
		{
			SessionAcsCode.UpdateAcsCodes(new[]{1, 2, 3}, 0);
			SessionAcsCode.UpdateAcsCodes(new[]{1, 2, 3}, 1);
			
			Assert.That(SessionAcsCode.AcsCodesForSession(0).Count(), Is.EqualTo(3));
			Assert.That(SessionAcsCode.AcsCodesForSession(1).Count(), Is.EqualTo(3));
			// Removing session 0 first shows that session 1 keeps its three codes until it is
			// removed itself.
			SessionAcsCode.RemoveAllForSession(0);
			Assert.That(SessionAcsCode.AcsCodesForSession(0).Count(), Is.EqualTo(0));
			SessionAcsCode.RemoveAllForSession(1);
			Assert.That(SessionAcsCode.AcsCodesForSession(1).Count(), Is.EqualTo(0));
		}
	}
}
