/*
 * Checks that ObjectType.GetEnum turns the names search results carry, such as "User Game" or
 * "Withdraw Trans", into ObjectTypes values, and gives ObjectTypes.Null for a name it does not
 * know.
 */
using garreBex;
using Xunit;

namespace cbpClient.Tests
{
	public class ObjectTypeTests
	{
		[Fact]
		public void GetEnum_KnowsTheSearchResultNames_AndGivesNullForOthers()
		{
			Assert.Equal(ObjectTypes.Venue, ObjectType.GetEnum("Venue"));
			Assert.Equal(ObjectTypes.UserGame, ObjectType.GetEnum("User Game"));
			Assert.Equal(ObjectTypes.TransGameSession, ObjectType.GetEnum("Game Session"));
			Assert.Equal(ObjectTypes.TransWithdraw, ObjectType.GetEnum("Withdraw Trans"));
			Assert.Equal(ObjectTypes.Null, ObjectType.GetEnum("Casino"));
		}
	}
}
