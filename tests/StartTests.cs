using UnityEngine;
using Xunit;

public class StartTests
{
	// The game's own start loads progress and config, keeps its controllers and goes home.
	[Fact]
	public void BootLoadsConfigAndGoesHome()
	{
		using (GameSession game = new GameSession())
		{
			Assert.Equal(10, GameSession.Bank.levelOrder.Length);
			Assert.Equal("levelA", GameSession.Bank.userModel.lastUnlockedLevel);
			Assert.NotNull(GameObject.Find("SoundManager"));
			Assert.True(GameObject.Find("Home").activeInHierarchy);
			Assert.Empty(game.errors);
		}
	}
}
