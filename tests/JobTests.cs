using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test a job of shared/jobs.md, played through the example's scenes.</summary>
public class JobTests {
	[Fact]
	public void Boot_ShowsTheDevicesSplashAndStartsTheGameUnderTheSavedQuality() {
		string splash = null;
		Engine.onRendered = () => { if (Engine.sceneName == "Splash") splash = Host.Show(); };
		try {
			Session.Boot("quality=2", DeviceType.Handheld);
		} finally {
			Engine.onRendered = null;
		}
		Assert.Contains("texture MobileSplash", splash);
		Assert.DoesNotContain("WebSplash", splash);
		Assert.Equal("t1", Engine.sceneName);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.True(Session.Find("LeftButton").activeInHierarchy);
		Assert.True(Session.Find("Exit").activeInHierarchy);
	}
}
