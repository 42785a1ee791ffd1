using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
	[Fact]
	public void Job01_MissionStartActivatesSavedRobotAndShowsMissiles()
	{
		Assert.True(scene.robots[0].activeSelf);
		Assert.False(scene.robots[1].activeSelf);
		Assert.Equal("3", controller.totalGrenadeLabel.text);
		Assert.True(scene.manager.GetComponent<ControlByRunWalkBtn>().enabled);
		Assert.False(scene.manager.GetComponent<RobotControllerAnimator>().enabled);
	}
}
