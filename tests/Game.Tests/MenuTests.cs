using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SoundChoiceSetsSoundAndGoesToTitle()
	{
		load("01_Audio");
		tap("GUINo");
		Assert.False(AudioManager.soundEnabled);
		Assert.False(logged("Playing sound click"));
		Assert.Equal("02_Title", Host.scene);

		load("01_Audio");
		tap("GUIYes");
		Assert.True(AudioManager.soundEnabled);
		Assert.True(logged("Playing sound click"));
		Assert.Equal("02_Title", Host.scene);
	}
}
