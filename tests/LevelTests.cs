/*
 * Checks the level scripts: lasers, finishing and failing a level, checkpoints, pickups and props,
 * the chopper intro and cut scenes. Two helpers build a laser and a chopper with the objects and
 * renderers those scripts reach for. Tests advance time with Frame or Run and assert on
 * SessionManager flags, PlayerPrefs, dialogs, animations and positions. Tests that use the UI
 * first open the menu scene on screen 3 through Menu.
 */
using System.Linq;
using SWS;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Builds a laser 30 m out on z with a line renderer, a hit marker at (0, 0, 5) and two player
	/// hit points 1 m to either side. The test below passes a null ai for its second laser.
	/// </summary>
	static LaserScopeCSharp Laser(Transform camera, AI ai)
	{
		GameObject go = New("Laser");
		go.AddComponent<LineRenderer>();
		LaserScopeCSharp laser = go.AddComponent<LaserScopeCSharp>();
		go.transform.position = new Vector3(0f, 0f, 30f);
		laser.AIComponent = ai;
		laser.mainCamTransform = camera;
		laser.positionOfLaserHitting = New("Hit").transform;
		laser.positionOfLaserHitting.localPosition = new Vector3(0f, 0f, 5f);
		laser.PlayerHitSpawnPoints = New("HitPoints").transform;
		New("Point1", laser.PlayerHitSpawnPoints).transform.localPosition = new Vector3(1f, 0f, 0f);
		New("Point2", laser.PlayerHitSpawnPoints).transform.localPosition = new Vector3(-1f, 0f, 0f);
		return laser;
	}

	[Fact]
	public void LaserClosesOnThePlayerUntilTheAIDetectsHimOrTheCameraDies()
	{
		Add<EnemyManager>("EnemyManager");
		// The seed makes the run repeatable. One laser has an AI to alert; the other aims at an
		// enemy named Camera, which it is expected to kill.
		Random.InitState(1);
		LaserScopeCSharp detecting = Laser(New("Camera").transform, Add<AI>("Sniper"));
		EnemyAI camera = Enemy("Camera");
		LaserScopeCSharp killing = Laser(camera.transform, null);
		detecting.ResetTarget();
		killing.ResetTarget();
		Assert.True(detecting.GetComponent<LineRenderer>().enabled);
		// Neither outcome has happened by 19 s; both have by 29 s.
		Run(19f);
		Assert.False(detecting.AIComponent.isPlayerDetected || camera.isDied);
		Run(10f);
		Assert.True(detecting.AIComponent.isPlayerDetected && camera.isDied);
	}

	[Fact]
	public void FinishingShowsLevelCompleteWithTheHeaderAndUnlocksTheNextLevel()
	{
		// On screen 3, child 0 of header group 3 is shown and the common header is hidden during
		// play.
		GameManager game = Menu(3);
		GamePlayManager play = game.gamePlayManager.GetComponent<GamePlayManager>();
		Assert.True(game.headerSettings.GetChild(3).GetChild(0).gameObject.activeInHierarchy);
		Assert.False(game.commonHeaderFooter.activeSelf);
		LevelFinish finish = Add<LevelFinish>("Finish");
		// The player reaching the finish shows the complete dialog and the common header, turns
		// off the controls and the finish, and saves one unlocked level.
		finish.SendMessage("OnTriggerEnter", Player());
		Frame();
		Assert.True(play.levelCompleteDialog.activeSelf && game.commonHeaderFooter.activeSelf);
		Assert.False(play.uiHandler.controls.activeSelf || finish.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.levelsUnlocked));
		// Home leads to a new GameManager showing its main menu, with the completion flag cleared.
		play.HomeClicked();
		Frame();
		Assert.True(Find<GameManager>().mainMenu.activeSelf);
		Assert.False(SessionManager.isLevelComplete);
	}

	[Fact]
	public void HazardsFailTheLevelWithTheirReasonAndReplayStartsItAgain()
	{
		GamePlayManager play = Menu(3).gamePlayManager.GetComponent<GamePlayManager>();
		// Drowning fails the level after a frame and shows this reason.
		Add<DrownEffect>("River").SendMessage("OnTriggerEnter", Player());
		Frame();
		Assert.True(play.levelFailedDialog.activeSelf);
		Assert.Equal("You were supposed to Complete the task without getting into the river", play.gameOverReasonText.text);
		// The menu scene is registered under index 2 before ReplayClicked. Afterwards the failed
		// flag is clear, and the GamePlayManager is looked up again.
		Engine.RegisterScene(2, Scenes.Menu);
		play.ReplayClicked();
		Frame();
		Assert.False(SessionManager.isLevelFailed);
		play = Find<GameManager>().gamePlayManager.GetComponent<GamePlayManager>();
		Assert.True(play.gameObject.activeSelf);

		// The fence fails the level only for an entry tagged Flesh: the deer, not the player.
		LevelOver fence = Add<LevelOver>("Fence");
		Collider deer = Add<BoxCollider>("Deer");
		deer.tag = "Flesh";
		fence.SendMessage("OnTriggerEnter", Player());
		Assert.False(SessionManager.isLevelFailed);
		fence.SendMessage("OnTriggerEnter", deer);
		Assert.Equal("Badluck! Deer ran away.", SessionManager.gameOverReason);

		// The explosion starts hidden, with one emitter on it and one on a child. A Hand entry
		// does nothing. A LeftFoot entry sets it off at the mine's spot (4, 0, 0), emits one
		// particle from each emitter, hides the mesh and fails the level.
		Mine mine = Wire(Add<Mine>("Mine"));
		mine.transform.position = new Vector3(4f, 0f, 0f);
		mine.explosion.gameObject.SetActive(false);
		mine.explosion.gameObject.AddComponent<ParticleEmitter>();
		Add<ParticleEmitter>("Smoke", mine.explosion);
		mine.SendMessage("OnTriggerEnter", Add<BoxCollider>("Hand"));
		Assert.False(mine.explosion.gameObject.activeSelf);
		mine.SendMessage("OnTriggerEnter", Add<BoxCollider>("LeftFoot"));
		Assert.True(mine.explosion.gameObject.activeSelf && mine.audio_.isPlaying);
		Assert.Equal(new Vector3(4f, 0f, 0f), mine.explosion.position);
		Assert.All(mine.explosion.GetComponentsInChildren<ParticleEmitter>(), e => Assert.Equal(1, e.particleCount));
		Assert.False(mine.mesh_.enabled);
		Assert.Equal("Oh shoot! You lost your health.", SessionManager.gameOverReason);

		// The flag is cleared by hand so the monster's escape has to set it again.
		SessionManager.isLevelFailed = false;
		splineMove monster = Add<splineMove>("Monster");
		monster.pathContainer = Path(Vector3.zero, new Vector3(0f, 0f, 1f));
		monster.pathEnd.AddListener(monster.gameObject.AddComponent<SplineMoveEvents>().ReachedAtEndPoint_LevelFail);
		// The monster's 1 m path ends within 0.6 s, and the end listener fails the level with this
		// reason.
		monster.StartMove();
		Run(0.6f);
		Assert.True(SessionManager.isLevelFailed);
		Assert.Equal("Monster Escaped!", play.gameOverReasonText.text);
	}

	[Fact]
	public void FinishWithCheckpointsCompletesOnlyOnceAllAreClearedAndResetsAtMostEveryTenSeconds()
	{
		// First checkpoint hit and hidden; the finish, with the second not hit, resets the first
		// without completing. Hitting the first again and finishing soon after leaves once true,
		// so no second reset; with both hit, the finish completes.
		Collider player = Player();
		Checkpoint first = Add<Checkpoint>("Checkpoint1"), second = Add<Checkpoint>("Checkpoint2");
		LevelFinishCheckpoint finish = Add<LevelFinishCheckpoint>("Finish");
		finish.checkpoints = new[] { first, second };
		first.SendMessage("OnTriggerEnter", player);
		Assert.False(first.gameObject.activeSelf);
		finish.SendMessage("OnTriggerEnter", player);
		Assert.False(SessionManager.isLevelComplete || first.once);
		Assert.True(first.gameObject.activeSelf);
		first.SendMessage("OnTriggerEnter", player);
		finish.SendMessage("OnTriggerEnter", player);
		Assert.True(first.once);
		second.SendMessage("OnTriggerEnter", player);
		finish.SendMessage("OnTriggerEnter", player);
		Assert.True(SessionManager.isLevelComplete);
	}

	[Fact]
	public void PickupsTargetsTreesParachutesAndTiresPlayOut()
	{
		// Menu(3) opens the UI that the pickups and targets report to.
		Menu(3);
		Add<EnemyManager>("EnemyManager");
		Collider player = Player();
		// A pickup with nothing to show completes the level. One with objToBeVisible shows that
		// object and leaves the level open.
		PickUp food = Add<PickUp>("Food");
		food.SendMessage("OnTriggerEnter", player);
		Assert.True(SessionManager.isLevelComplete);
		Assert.False(food.gameObject.activeSelf);
		SessionManager.isLevelComplete = false;
		PickUp key = Add<PickUp>("Key");
		key.objToBeVisible = New("Door", null, false);
		key.SendMessage("OnTriggerEnter", player);
		Assert.True(key.objToBeVisible.activeSelf);
		Assert.False(SessionManager.isLevelComplete);

		GameObject board = New("Board");
		board.AddComponent<Rigidbody>();
		ArcheryDamage bullseye = Add<ArcheryDamage>("Bullseye", board.transform);
		Frame();
		// Two hits on the bullseye complete the level about a second later and hide the board, its
		// Rigidbody parent.
		bullseye.ApplyDamage(1f);
		bullseye.ApplyDamage(1f);
		Run(1.05f);
		Assert.True(SessionManager.isLevelComplete);
		Assert.False(board.activeSelf);

		// Wire's GameObject children start inactive. The tree and arrow are turned on so
		// TreeHitted can be seen swapping them for the cut tree, balance object and finisher.
		TreeCutting tree = Wire(Add<TreeCutting>("Tree"));
		tree.treeToBeCutted.SetActive(true);
		tree.arrow.SetActive(true);
		tree.TreeHitted();
		Assert.True(tree.cuttedTree.activeSelf && tree.balanceObj.activeSelf && tree.levelFinisher.activeSelf);
		Assert.False(tree.treeToBeCutted.activeSelf || tree.arrow.activeSelf);

		// ApplyDamage stops the glide animation and leaves the parachute to physics.
		ParachuteHit chute = Wire(Add<ParachuteHit>("Parachute"));
		chute.rB.isKinematic = true;
		chute.anim.Play("Glide");
		chute.ApplyDamage();
		Assert.False(chute.anim.isPlaying || chute.rB.isKinematic);

		EnemyAI criminal = Enemy("SoldierBadNPC");
		BurstTire tire = Add<BurstTire>("Tire");
		tire.enemyCharAnim = Add<Animation>("Body", criminal.transform);
		Wire(tire).nameOfAnim = "Burst";
		tire.isCharRequired = true;
		// Hitting the tire plays Burst. About 6 s later the car door opens and the character
		// exits; about 5 s after that the door closes and the enemy runs.
		tire.HitTire();
		Assert.True(tire.animation_.IsPlaying("Burst"));
		Run(6.05f);
		Assert.True(tire.carDoorAnim.IsPlaying("CriminalCarDoorOpenAnim") && tire.enemyCharAnim.IsPlaying("ExitCar"));
		Run(5.1f);
		Assert.True(tire.carDoorAnim.IsPlaying("CriminalCarDoorCloseAnim") && criminal.animation_.IsPlaying("run"));
	}

	/// <summary>
	/// Builds the intro chopper inactive, with a 50 m path, its player and camera on, and ten
	/// disabled gun meshes. Each of the names Gun0 to Gun9 is four letters long, so the digit picks
	/// a MeshRenderer for 0 to 6 and a SkinnedMeshRenderer for 7 to 9. Activation comes last, once
	/// every field is set.
	/// </summary>
	static chopperScript Chopper()
	{
		GameObject go = New("Chopper", null, false);
		go.AddComponent<splineMove>().pathContainer = Path(Vector3.zero, new Vector3(0f, 0f, 50f));
		chopperScript intro = Wire(go.AddComponent<chopperScript>());
		intro.tpc_Player.SetActive(true);
		intro.tpc_Player.AddComponent<Animation>();
		intro.chopperCamera.SetActive(true);
		intro.gunMesh = Enumerable.Range(0, 10).Select(i => New("Gun" + i)).ToArray();
		foreach (GameObject mesh in intro.gunMesh)
			(mesh.name.Length == 4 && mesh.name[3] < '7' ? (Renderer)mesh.AddComponent<MeshRenderer>() : mesh.AddComponent<SkinnedMeshRenderer>()).enabled = false;
		go.SetActive(true);
		return intro;
	}

	[Fact]
	public void ChopperIntroRunsByLevel()
	{
		// On level 1 the full intro plays. The player is running by 2.3 s, and by 5.3 s its parent
		// is at height 0.33 with the guns still hidden. By 9.35 s the guns show and the player and
		// camera are off; a second later the chopper has moved along its path.
		PlayerPrefs.SetInt(GameConstants.currentLevel, 1);
		chopperScript intro = Chopper();
		Run(2.3f);
		Assert.True(intro.tpc_Player.GetComponent<Animation>().IsPlaying("Run"));
		Run(3f);
		Assert.Equal(0.33f, intro.tpc_Parent.transform.position.y, 3);
		Assert.False(intro.gunMesh[0].GetComponent<MeshRenderer>().enabled);
		Run(4.05f);
		Assert.True(intro.gunMesh[6].GetComponent<MeshRenderer>().enabled && intro.gunMesh[9].GetComponent<SkinnedMeshRenderer>().enabled);
		Assert.False(intro.tpc_Player.activeSelf || intro.chopperCamera.activeSelf);
		Run(1f);
		Assert.True(intro.transform.position.z > 0f);
		// On level 2 the intro is skipped: after one frame the guns show and the player stays
		// active.
		PlayerPrefs.SetInt(GameConstants.currentLevel, 2);
		intro = Chopper();
		Frame();
		Assert.True(intro.gunMesh[0].GetComponent<MeshRenderer>().enabled);
		Assert.True(intro.tpc_Player.activeSelf);
	}

	[Fact]
	public void VanCutSceneDoorsAndRotorsPlayOut()
	{
		// The test gives the doors animations. Opening plays LeftOpen; starting the van hides the
		// enemy and plays LeftClose. About a second later the van is shown and the chopper hidden,
		// and the van then moves along its path.
		VanRun van = Wire(Add<VanRun>("Van"));
		van.LeftDoor.AddComponent<Animation>();
		van.RightDoor.AddComponent<Animation>();
		van.VanHAndlerObject.AddComponent<splineMove>().pathContainer = Path(Vector3.zero, new Vector3(0f, 0f, 50f));
		van.Enemy.SetActive(true);
		van.chopper.SetActive(true);
		van.leftDoorOpenPrefix = "LeftOpen";
		van.leftDoorClosePrefix = "LeftClose";
		Frame();
		van.OpenDoors();
		Assert.True(van.LeftDoor.GetComponent<Animation>().IsPlaying("LeftOpen"));
		van.StartVanNow();
		Assert.False(van.Enemy.activeSelf);
		Assert.True(van.LeftDoor.GetComponent<Animation>().IsPlaying("LeftClose"));
		Run(1.05f);
		Assert.True(van.VanHAndlerObject.activeSelf);
		Assert.False(van.chopper.activeSelf);
		Run(1f);
		Assert.True(van.VanHAndlerObject.transform.position.z > 0f);
		van.ShowRealChopper(van.VanHAndlerObject);
		Assert.True(van.chopper.activeSelf);

		// The cut scene is created inactive, so its fields are wired and set before activation
		// starts it.
		CutSceneHandler cut = Wire(Add<CutSceneHandler>("CutScene", null, false));
		cut.cameraCoordinates1.localPosition = new Vector3(1f, 0f, 0f);
		cut.cameraCoordinates2.localPosition = new Vector3(2f, 0f, 0f);
		cut.cameraCoordinates2.localEulerAngles = new Vector3(0f, 90f, 0f);
		cut.time1 = cut.time2 = 1f;
		int fades = 0, finished = 0;
		CutSceneHandler.ShowLevelLoadFade onFade = t => fades++;
		CutSceneHandler.CutSceneFinished onFinished = () => finished++;
		CutSceneHandler.OnShowLevelLoadFade += onFade;
		CutSceneHandler.OnCutSceneFinished += onFinished;
		// The camera starts at the first coordinates and, after time1 (1 s), has the second's
		// position and 90° turn. After time2 it has faded twice, finished once and turned itself
		// off.
		cut.gameObject.SetActive(true);
		Frame();
		Assert.Equal(1f, cut.cutSceneCamera.localPosition.x);
		Run(1.05f);
		Assert.Equal(2f, cut.cutSceneCamera.localPosition.x);
		Assert.Equal(90f, cut.cutSceneCamera.localEulerAngles.y, 3);
		Run(1f);
		CutSceneHandler.OnShowLevelLoadFade -= onFade;
		CutSceneHandler.OnCutSceneFinished -= onFinished;
		Assert.Equal(new[] { 2, 1 }, new[] { fades, finished });
		Assert.False(cut.gameObject.activeSelf);

		DoorAnimation doors = Wire(Add<DoorAnimation>("Doors"));
		doors.door1.AddComponent<Animation>();
		doors.door2.AddComponent<Animation>();
		// openDoors plays the first door at start; the player's entry plays the second door only
		// once.
		doors.openDoors = true;
		// The wings are expected to reach maxSpeed 100 within three frames. The fan turns rot
		// times speed per second: 90° × 1 × 0.02 s = 1.8° a frame, so 5.4° after three frames.
		ChopperWingsRotator wings = Add<ChopperWingsRotator>("Wings");
		wings.maxSpeed = 100f;
		wings.Increament = 50f;
		Rotate fan = Add<Rotate>("Fan");
		fan.rot = new Vector3(0f, 90f, 0f);
		fan.speed = 1f;
		Frame();
		Assert.True(doors.door1.GetComponent<Animation>().isPlaying);
		doors.door2.GetComponent<Animation>().Stop();
		doors.SendMessage("OnTriggerEnter", Player());
		Assert.True(doors.door2.GetComponent<Animation>().isPlaying);
		doors.door2.GetComponent<Animation>().Stop();
		doors.SendMessage("OnTriggerEnter", Player());
		Assert.False(doors.door2.GetComponent<Animation>().isPlaying);
		Frame();
		Frame();
		Assert.Equal(100f, wings.speed);
		Assert.Equal(5.4f, fan.transform.localEulerAngles.y, 3);
		Assert.NotEqual(0f, wings.transform.localEulerAngles.y);
	}
}
