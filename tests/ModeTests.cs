/*
 * Tests for gameplay pieces: free-mode enemy spawning and escapes, touch forwarding to the gun,
 * small HUD and helper components, and the cross-promo banner against a local HTTP server. The
 * free-mode test connects an enemy's path-end event to the mode's escape counter through a static
 * event and removes the handler afterwards. The cross-promo test sends requests through a local
 * server using the http_proxy variable, first with the server stopped and then running. Await
 * pumps frames until network results arrive.
 */
using System;
using System.Linq;
using System.Threading;
using SWS;
using TorteTo;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ModeTests : GameTest
{
	[Fact]
	public void FreeModeSpawnsUpToItsMaximumReplacesTheDeadAndFailsOnEscapes()
	{
		// Enemy setup: a car carries a walking driver whose path end reports a free-mode escape.
		Add<EnemyManager>("EnemyManager");
		GameObject car = New("Car", null, false);
		EnemyAI driver = Enemy("SoldierBadNPC", EnemyAI.State.walk);
		driver.transform.parent = car.transform;
		driver.GetComponent<splineMove>().pathEnd.AddListener(driver.gameObject.AddComponent<SplineMoveEvents>().ReachedAtEndPoint_FreeMode);
		FreeMode free = Add<FreeMode>("FreeMode");
		free.enemies = new[] { car.transform };
		// The 4-unit path ends sooner than the 10-unit one, so escapes come at different times.
		free.paths = new[] { Path(Vector3.zero, new Vector3(0f, 0f, 10f)), Path(Vector3.zero, new Vector3(0f, 0f, 4f)) };
		free.maxEnemies = 2;
		free.maxEscapeEnemies = 3;
		free.spawnTimeForNextEnemy = 1f;
		SplineMoveEvents.FreeModeEnemyEscaped onEscape = free.IncrementEscapeEnemies;
		SplineMoveEvents.OnFreeModeEnemyEscaped += onEscape;
		Frame();
		free.GenerateEnemies();
		Run(2.5f);
		Assert.Equal(2, free.currentEnemies);
		// A dead enemy is replaced, so the live count stays at the maximum of 2.
		free.EnemyDied();
		Assert.Equal(2, free.currentEnemies);
		Run(1f);
		Assert.Equal(1, free.escapeEnemies);
		Assert.False(free.isGameFail());
		Run(2f);
		SplineMoveEvents.OnFreeModeEnemyEscaped -= onEscape;
		Assert.Equal(2, free.escapeEnemies);
		// The second escape already makes isGameFail true, with maxEscapeEnemies set to 3.
		Assert.True(free.isGameFail());
	}

	[Fact]
	public void DragsReachTheGunWhileItIsEnabled()
	{
		GSFPSTouchesHandler touches = Add<GSFPSTouchesHandler>("TouchArea");
		GunTouches gun = Add<GunTouches>("Gun");
		PointerEventData data = new PointerEventData { position = new Vector2(12f, 34f) };
		touches.OnBeginDrag(data);
		Assert.True(gun.isTouched);
		touches.OnDrag(data);
		// Dragging passes the pointer position to the gun. Ending the drag clears the touch flag
		// and resets the touch.
		Assert.Equal(34f, gun.myTouch.y);
		touches.OnEndDrag(data);
		Assert.False(gun.isTouched);
		Assert.Equal(0f, gun.myTouch.x);
		gun.gameObject.SetActive(false);
		// With the gun object disabled, drags no longer reach it.
		touches.OnBeginDrag(data);
		Assert.False(gun.isTouched);
	}

	[Fact]
	public void HudToolsShowFrameTimeUnscaledTimeFarPlanesAnimationsAndData()
	{
		Text fps = Add<Text>("FPS");
		fps.gameObject.AddComponent<FPSDisplay>();
		SessionManager.currentLevel = 2;
		FarSetting far = Wire(Add<FarSetting>("Far"));
		far.farAngles = new[] { 100f, 200f, 300f };
		Run(1.5f);
		// 20 ms per frame is 1000 / 20 = 50 fps. The comma is replaced so locales with a decimal
		// comma still match.
		Assert.Equal("20.0 ms (50 fps)", fps.text.Replace(",", "."));
		// With currentLevel 2, the far plane takes farAngles[2], which is 300.
		Assert.Equal(300f, far.cam.farClipPlane);
		UnscaledTimer timer = Add<UnscaledTimer>("Timer");
		timer.SetTimeDuration(1f);
		timer.StartTimer();
		Time.timeScale = 0f;
		Run(1.5f);
		// The timer keeps counting with timeScale at 0. GetElapsedTime reports whole seconds: 1
		// after 1.5.
		Assert.Equal(1, timer.GetElapsedTime());
		Assert.True(timer.Toggle());
		Assert.False(timer.Toggle());
		timer.pause();
		Run(1f);
		timer.resume();
		// The second paused is not counted, and Decrement(10) raises the elapsed time from 1.5 to
		// 11.5.
		Assert.Equal(1.5f, timer.GetElapsedSeconds(), 2);
		timer.Decrement(10f);
		Assert.Equal(11.5f, timer.GetElapsedSeconds(), 2);

		ChangeAnimation talker = Wire(Add<ChangeAnimation>("Talker"));
		talker.talkingAnimator = new RuntimeAnimatorController();
		talker.idleAnimator = new RuntimeAnimatorController();
		talker.PlayTalkingAnimation();
		Assert.Same(talker.talkingAnimator, talker.animator.runtimeAnimatorController);
		talker.PlayIdleAnimation();
		Assert.Same(talker.idleAnimator, talker.animator.runtimeAnimatorController);
		Hide hint = Add<Hide>("Hint");
		hint.maxCount = 2;
		// With maxCount 2, the first call keeps the hint visible and the second call hides it.
		hint.HideIt();
		Assert.True(hint.gameObject.activeSelf);
		hint.HideIt();
		Assert.False(hint.gameObject.activeSelf);
		ObjectArray meat = Add<ObjectArray>("Meat");
		meat.meat = new[] { New("Leg"), New("Wing") };
		Assert.Equal(new[] { "Leg", "Wing" }, new[] { meat.GetMeat().name, meat.GetMeat().name });
		new EconomyHandler.Weapon("m24", 80, 4, 5, 1500).ShowData();
		Assert.True(Logged("ID = m24, Damage = 80, Zoom = 4, ClipSize = 5, Price = 1500"));
		new EconomyHandler.Level().ShowData();
		Assert.True(Logged("LevelNo = -1, Time = -1"));
	}

	/// <summary>
	/// Polls frames for up to ten seconds of real time, because network replies come in
	/// independently of the simulated clock; the final assert turns a timeout into a failure.
	/// </summary>
	void Await(Func<bool> done)
	{
		for (DateTime until = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < until; Thread.Sleep(5))
			Frame();
		Assert.True(done());
	}

	static CustomCrossPromo Banner()
	{
		CustomCrossPromo banner = Add<Image>("Banner").gameObject.AddComponent<CustomCrossPromo>();
		banner.ApplicationPackage = "com.ixvorio.monster.assassin.sniper.shooter";
		return banner;
	}

	[Fact]
	public void CrossPromoStopsQuietlyWithTheServerDownAndOtherwiseRotatesCountsAndOpensTheStore()
	{
		string site = System.IO.Path.Combine(AppContext.BaseDirectory, "site");
		// Starting and then stopping a server leaves a port with nothing listening, so the first
		// banner's requests fail.
		CrossPromoServer server = new CrossPromoServer(site, 0);
		server.Stop();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
		CustomCrossPromo down = Banner();
		Await(() => Logged("Error .. "));
		// After the error and four more seconds, the banner still has no sprite.
		Run(4f);
		Assert.Null(down.GetComponent<Image>().sprite);

		server = new CrossPromoServer(site, 0);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
		try
		{
			Image image = Banner().GetComponent<Image>();
			Await(() => Logged("Promotions"));
			Assert.True(Logged("Promotions2"));
			// Promotions rotate about every three seconds, shown by the texture size changing
			// between the two images.
			Run(3.1f);
			Assert.Equal(96, image.sprite.texture.width);
			Run(3f);
			Assert.Equal(48, image.sprite.texture.height);
			Run(3f);
			Assert.Equal(96, image.sprite.texture.width);
			image.GetComponent<CustomCrossPromo>().onClick();
			Assert.True(Logged("OpenURL http://play.google.com/store/apps/details?id=com.samplepub.city.racer"));
			// The click and two impressions are sent in the background, so Await waits until the
			// server's counters show them.
			Await(() => server.clicks.Values.Sum() == 1 && server.impressions.Values.Sum() == 2);
			Assert.Equal(1, server.clicks["com.samplepub.city.racer"]);
			Assert.Equal(1, server.impressions["com.samplepub.zombie.farm"]);
		}
		finally
		{
			// Stopping the server and clearing the proxy keeps later tests from using either.
			server.Stop();
			Environment.SetEnvironmentVariable("http_proxy", null);
		}
	}
}
