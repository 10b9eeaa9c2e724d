using UnityEngine;
using Xunit;

public class MainMenuTests : Play {
	[Fact]
	public void IntroThenStartReachesStageSelect () {
		Start ("MainMenu", "seconds 2");
		Assert.Equal (1, ScaleX ("GameNameImg"));
		Assert.Equal (0, Obj ("GameNameImg").transform.localEulerAngles.z);
		Assert.Equal (0, Pos ("GameBut1Panel").x);
		Assert.Equal (0, Pos ("GameBut3Panel").x);
		Run ("click ButGameStart", "seconds 2");
		Assert.Equal ("StageSel", Engine.scene);
	}
}
