/*
 * Starts the logo scene from a new install, then checks the order of its printed log lines and how
 * its audio manager indexes a sound that is already loaded.
 */
using Xunit;

public class LogoTests
{
	[Fact]
	public void LogoPlaysItsSoundsTriesSilentSignInThenAsksForTheTitle()
	{
		Host.NewInstall();
		string output = Host.Play("wait 6");

		int scene = output.IndexOf("[scene] Logo");
		int baseSound = output.IndexOf("[sound] Sound/ZalnonixLogoBase");
		int voice = output.IndexOf("[sound] Sound/ZalnonixLogoVoice");
		int signIn = output.IndexOf("[playgames] silent sign-in");
		int title = output.IndexOf("[scene] Title");
		Assert.True(scene >= 0 && scene < baseSound && baseSound < voice && voice < signIn && signIn < title, output);
	}

	[Fact]
	public void SameSoundAddedTwiceGetsItsOwnSource()
	{
		Host.NewInstall();
		Host.Play("wait 0.1");
		JAudioManager audio = Host.Find<XLogoManager>("XLogoManager").AudioManager;

		int index = audio.AddSound("Sound/ZalnonixLogoBase");
		// Two sounds are loaded by then, so the duplicate gets index 2, and lookup by name returns
		// this newest source.
		Assert.Equal(2, index);
		Assert.Equal(index, audio.FindAudioIndex("Sound/ZalnonixLogoBase"));
	}
}
