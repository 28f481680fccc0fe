/*
 * Plays a timed round and checks driving by touch sticks and by keys: speed and heading, the
 * following camera, firing and ammo refill, the escape dialog and quitting with a save.
 */
using UnityEngine;
using Xunit;

public class DrivingTests
{
	[Fact]
	public void J4_TouchSticksDriveAimFireAndRegainAmmo()
	{
		Game.Start();
		Game.Play();
		GameObject tank = GameObject.Find("tankMy");
		stickControl sc = tank.GetComponent<stickControl>();
		Vector3 start = tank.transform.position;
		// One second on the left stick moves the tank about 2 along +x; the camera keeps its x and
		// stays 5 behind on z.
		Host.Touch(180, 120, 1f);
		Host.Run(1f);
		Assert.InRange(tank.transform.position.x - start.x, 1.8f, 2.2f);
		Assert.InRange(tank.transform.forward.x, 0.99f, 1.01f);
		Transform camera = GameObject.Find("Main Camera").transform;
		Assert.Equal(tank.transform.position.x, camera.position.x, 2);
		Assert.Equal(tank.transform.position.z - 5f, camera.position.z, 2);

		Host.Run(1f);
		Assert.Equal(30, sc.nums);
		// Lies 70 along y from the fire stick centre (840, 120) that FireAt uses, so it aims along
		// world +x; ammo must refill to 30 within 4 s.
		Host.Touch(840, 190, 1.3f);
		Host.Run(1.4f);
		Assert.Equal(3, Game.Count("Missile(Clone)"));
		Assert.InRange(sc.tankPipe.transform.forward.x, 0.99f, 1.01f);
		Assert.InRange(sc.nums, 27, 29);
		Host.Run(4f);
		Assert.Equal(30, sc.nums);

		// A tank below the ground is put back at height 0.1 on the next frame, keeping x and z.
		tank.transform.position = new Vector3(30, -25, 14);
		Host.Frame();
		Assert.Equal(new Vector3(30, 0.1f, 14), tank.transform.position);
	}

	[Fact]
	public void J5_KeysDriveTurnAimFireAndExitDialog()
	{
		Game.Start();
		Game.Play();
		GameObject tank = GameObject.Find("tankMy");
		stickControl sc = tank.GetComponent<stickControl>();
		Host.HoldKey(KeyCode.W, 1f);
		Host.Run(1.1f);
		Assert.InRange(tank.transform.position.z - 14f, 1.8f, 2.2f);
		Host.HoldKey(KeyCode.D, 1f);
		// Held with D, Q must keep the turret's world heading near 0 while the body turns to 75 to
		// 79.
		Host.HoldKey(KeyCode.Q, 1f);
		Host.Run(1.1f);
		Assert.InRange(tank.transform.eulerAngles.y, 75f, 79f);
		Assert.InRange(Mathf.DeltaAngle(0f, sc.tankPipe.transform.eulerAngles.y), -1f, 1f);
		Host.HoldKey(KeyCode.Space, 0.1f);
		Host.Run(0.2f);
		Assert.Equal(1, Game.Count("Missile(Clone)"));

		Host.HoldKey(KeyCode.Escape, 0.1f);
		Host.Run(0.2f);
		Assert.True(Game.Drawn("TexBK"));
		Assert.Equal(0f, Time.timeScale);
		Game.Click("QuitNo");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Game.Drawn("TexBK"));

		stickControl.score = 60;
		Host.HoldKey(KeyCode.JoystickButton7, 0.1f);
		Host.Run(0.2f);
		Game.Click("QuitYes");
		Assert.True(Host.Quitting);
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Game.DataPath, "UserSave.bytes")));
	}
}
