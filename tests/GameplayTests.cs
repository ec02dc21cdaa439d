/*
 * Runs the game's gameplay scripts inside the engine and checks what they do over time. Each test
 * builds only the objects a script reads, often letting Wire fill its fields, then advances time
 * with Frame (0.02 s) or Run. It asserts on states, animations, positions, counted events and
 * SessionManager flags. Handlers on the static events of EnemyManager, AlertEnemies and
 * CutSceneHandler are removed before the asserts, so a failing check cannot leave one subscribed
 * for later tests. Tests that need the game's UI open the menu scene with Menu(3) first.
 */
using System.Collections.Generic;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class GameplayTests : GameTest
{
	[Fact]
	public void TutorialTypesEachStepTurnsControlsOffShowsItsControlAndFinishes()
	{
		// Wire gives each unset object field of the tutorial a child of its own. controls belongs
		// to the wired UI handler, not to Tutorial, so the test sets it by hand and leaves it
		// active, which lets it see StartTutorial turn it off.
		Tutorial tutorial = Wire(Add<Tutorial>("Tutorial"));
		tutorial.uiHandlerScript.controls = New("Controls");
		// The fire button is a bare child from Wire; it gets an Animation so that the shoot step's
		// check that it plays has something to play.
		tutorial.fireButton.AddComponent<Animation>();
		// One frame lets the tutorial start up; the objective text is expected before any step.
		Frame();
		Assert.Equal("Take Out The Man Standing", tutorial.objText.text);
		tutorial.StartTutorial();
		Assert.False(tutorial.uiHandlerScript.controls.activeSelf);
		// Steps follow on a timer after each StartTutorial call: about 3 s to the zoom step, 3 s
		// to rotation and 2.5 s to shooting.
		Run(3f);
		Assert.Equal("Swipe for Zoom", tutorial.tutorialText.text);
		Assert.True(tutorial.zoomSlider.activeSelf && tutorial.zoomBarHand.activeSelf);
		tutorial.StartTutorial();
		Run(3f);
		Assert.Equal("Swipe for Rotation", tutorial.tutorialText.text);
		Assert.True(tutorial.swipeScreen.activeSelf && tutorial.crossHairObj.activeSelf);
		tutorial.StartTutorial();
		Run(2.5f);
		Assert.Equal("Tap to Shoot", tutorial.tutorialText.text);
		Assert.True(tutorial.fireButton.GetComponent<Animation>().isPlaying && tutorial.tutorialData.activeSelf);
		// The panel is still up 5 s into the shoot step, and by 10 s it is gone and the tutorial
		// flag is cleared.
		Run(5f);
		Assert.True(tutorial.tutorialData.activeSelf);
		Run(5f);
		Assert.False(tutorial.tutorialData.activeSelf || SessionManager.isTutorial);
	}

	[Fact]
	public void SkippingTheTutorialFinishesItAtOnce()
	{
		Tutorial tutorial = Wire(Add<Tutorial>("Tutorial"));
		tutorial.uiHandlerScript.controls = New("Controls");
		tutorial.StartTutorial();
		// Skipping right after starting hides the panel at once, and no step text appears in the 3
		// s a first step would take.
		tutorial.SkipButtonTutorialClicked();
		Assert.False(tutorial.tutorialData.activeSelf);
		Run(3f);
		Assert.Equal("", tutorial.tutorialText.text);
		// Only saved data survives Quit and Restart. On a fresh game the finishing test sees child
		// 0 of this header group, so child 1 showing here means the skip was stored.
		Engine.Quit();
		Restart();
		Assert.True(Menu(3).headerSettings.GetChild(3).GetChild(1).gameObject.activeInHierarchy);
	}

	[Fact]
	public void AimCountsFramesOnEnemiesAndCiviliansAndSeesEnemiesInLine()
	{
		// Both aim scripts sit on a camera at the origin with no rotation, so the target 10 m out
		// on +z lies on their forward line.
		GameObject camera = Add<Camera>("Camera").gameObject;
		ChangeCrossHair aim = camera.AddComponent<ChangeCrossHair>();
		SuccessiveEnemies line = camera.AddComponent<SuccessiveEnemies>();
		BoxCollider target = Add<BoxCollider>("Target");
		target.transform.position = new Vector3(0f, 0f, 10f);
		target.gameObject.layer = 13;
		// After two frames on layer 13 the counter is 2 and an enemy is detected, so it rises by
		// one per frame.
		Frame();
		Frame();
		Assert.True(aim.isEnemyDetected);
		Assert.Equal(2, aim.counter);
		// On layer 19 detection ends and the counter falls by one per frame, from 2 to 1; on layer
		// 10 it reaches 0.
		target.gameObject.layer = 19;
		Frame();
		Assert.False(aim.isEnemyDetected);
		Assert.Equal(1, aim.counter);
		target.gameObject.layer = 10;
		Frame();
		Assert.Equal(0, aim.counter);
		// A collider on layer 17 halfway out, at z 5, does not hide the layer-13 target from the
		// aim. The in-line check holds only while both hits are tagged Flesh; retagging the far
		// one Wall ends it.
		BoxCollider front = Add<BoxCollider>("Glass");
		front.transform.position = new Vector3(0f, 0f, 5f);
		front.gameObject.layer = 17;
		target.gameObject.layer = 13;
		Frame();
		Assert.True(aim.isEnemyDetected);
		Assert.False(line.isEnemiesDetected);
		target.tag = front.tag = "Flesh";
		Frame();
		Assert.True(line.isEnemiesDetected);
		target.tag = "Wall";
		Frame();
		Assert.False(line.isEnemiesDetected);
	}

	/// <summary>
	/// Builds a bullet with the parts its script reads: a mesh child, its own camera, a rigidbody,
	/// an animation and a box collider left disabled.
	/// </summary>
	static Bullet MakeBullet()
	{
		GameObject go = New("Bullet");
		New("Mesh", go.transform).AddComponent<MeshRenderer>();
		Add<Camera>("BulletCamera", go.transform);
		go.AddComponent<Rigidbody>();
		go.AddComponent<Animation>();
		go.AddComponent<BoxCollider>().enabled = false;
		return go.AddComponent<Bullet>();
	}

	[Fact]
	public void KillShotSlowsTimeFliesOnTheThrowKillsWithAHeadShotAndRestoresTime()
	{
		Add<EnemyManager>("EnemyManager");
		EnemyAI enemy = Enemy("SoldierBadNPC");
		SphereCollider head = Add<SphereCollider>("Head", enemy.transform);
		enemy.transform.position = new Vector3(0f, 0f, 20f);
		head.tag = "Flesh";
		DamageManager damage = head.gameObject.AddComponent<DamageManager>();
		damage.enemy = enemy.transform;
		damage.isHead = true;
		Bullet bullet = MakeBullet();
		// The head 20 m out is the only collider on the forward ray, so Single succeeds: the
		// bullet's box is disabled, and the enemy and path objects carry none.
		bullet.setTargetObject(Physics.RaycastAll(Vector3.zero, Vector3.forward, 100f).Single());
		// Aiming a kill shot drops time to 0.3 while the bullet stays at z 0. It leaves only after
		// the animation-complete event arrives.
		Run(0.1f);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.Equal(0f, bullet.transform.position.z);
		bullet.OnAnimationCompleteEvent(1);
		Run(0.5f);
		Assert.True(bullet.transform.position.z > 0f);
		// The trigger on a Flesh head marked isHead plays the enemy's death and counts one
		// headshot.
		bullet.SendMessage("OnTriggerEnter", head);
		Assert.True(enemy.animation_.IsPlaying("death"));
		Assert.Equal(1, SessionManager.noOfHeadshots);
		// Time then drops to about 0.01, compared to 3 decimals, and is back to 1 within another
		// 1.2 s.
		Run(0.35f);
		Assert.Equal(0.01f, Time.timeScale, 3);
		Run(1.2f);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void BulletHittingAnythingButFleshIsDestroyed()
	{
		Bullet bullet = MakeBullet();
		Frame();
		// The wall collision is sent by hand. A frame later the bullet is destroyed (a destroyed
		// Unity object compares equal to null), and time is still at normal speed.
		bullet.SendMessage("OnCollisionEnter", new Collision(Add<BoxCollider>("Wall")));
		Frame();
		Assert.True(bullet == null);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void EnemyStatesDriveAnimationAndPathAndAKillIsCounted()
	{
		Add<EnemyManager>("EnemyManager");
		// Walking runs at walkSpeed 2 m/s along the 10 m path, so 1 s puts the enemy at z 2. Alert
		// switches to run at 5 m/s and adds 5 m, giving z 7.
		EnemyAI enemy = Enemy("SoldierBadNPC", EnemyAI.State.walk);
		enemy.gameObject.AddComponent<bl_MiniMapItem>();
		int kills = 0;
		EnemyManager.EnemyDeath onKill = () => kills++;
		EnemyManager.OnEnemyDeath += onKill;
		Frame();
		Assert.True(enemy.animation_.IsPlaying("walk"));
		Run(1f);
		Assert.Equal(2f, enemy.transform.position.z, 1);
		enemy.ChangeState(EnemyAI.State.alert);
		Assert.True(enemy.animation_.IsPlaying("run"));
		Run(1f);
		Assert.Equal(7f, enemy.transform.position.z, 1);
		// Death stops the enemy at z 7, raises the kill event once and removes the minimap item.
		enemy.ChangeState(EnemyAI.State.death);
		Run(1f);
		EnemyManager.OnEnemyDeath -= onKill;
		Assert.Equal(1, kills);
		Assert.True(enemy.animation_.IsPlaying("death"));
		Assert.Equal(7f, enemy.transform.position.z, 1);
		Assert.Null(enemy.GetComponent<bl_MiniMapItem>());
	}

	[Fact]
	public void DeathsTellCiviliansHostagesAndForbiddenKillsApart()
	{
		// Menu(3) brings up the game's UI, where the level-failed dialog and reason text live.
		GamePlayManager play = Menu(3).gamePlayManager.GetComponent<GamePlayManager>();
		Add<EnemyManager>("EnemyManager");
		int civilians = 0, captorAlerts = 0, hostageAlerts = 0;
		EnemyManager.PublicDeath onCivilian = () => civilians++;
		EnemyManager.AlertHostageVillan onCaptor = () => captorAlerts++;
		EnemyManager.AlertHostage onHostage = () => hostageAlerts++;
		EnemyManager.OnPublicDeath += onCivilian;
		EnemyManager.OnAlertHostageVillan += onCaptor;
		EnemyManager.OnAlertHostage += onHostage;
		// A hostage, its captor and a guard marked shouldNotDie. Across their three deaths, the
		// civilian, captor-alert and hostage-alert events must each fire exactly once.
		EnemyAI hostage = Enemy("Hostage", EnemyAI.State.hostage);
		EnemyAI captor = Enemy("SoldierBadNPC", EnemyAI.State.hostageVillan);
		EnemyAI guard = Enemy("SoldierBadNPCGuard");
		guard.shouldNotDie = true;
		guard.dieMessage = "Keep him alive";
		Frame();
		hostage.ChangeState(EnemyAI.State.death);
		captor.ChangeState(EnemyAI.State.death);
		guard.ChangeState(EnemyAI.State.death);
		EnemyManager.OnPublicDeath -= onCivilian;
		EnemyManager.OnAlertHostageVillan -= onCaptor;
		EnemyManager.OnAlertHostage -= onHostage;
		Assert.Equal(new[] { 1, 1, 1 }, new[] { civilians, captorAlerts, hostageAlerts });
		Assert.True(guard.animation_.IsPlaying("death"));
		// The guard's death fails the level one frame later, with its dieMessage as the shown
		// reason.
		Frame();
		Assert.True(play.levelFailedDialog.activeSelf);
		Assert.Equal("Keep him alive", play.gameOverReasonText.text);
	}

	[Fact]
	public void DeadReplacementTakesTheEnemysPlaceAndPose()
	{
		Add<EnemyManager>("EnemyManager");
		EnemyAI enemy = Enemy("SoldierBadNPC");
		enemy.transform.position = new Vector3(3f, 0f, 4f);
		New("Arm", enemy.transform).transform.localEulerAngles = new Vector3(0f, 0f, 45f);
		GameObject ragdoll = New("Ragdoll");
		New("Arm", ragdoll.transform);
		enemy.deadReplacement = ragdoll.transform;
		Frame();
		enemy.ChangeState(EnemyAI.State.death);
		Frame();
		// The replacement is held in a private field, read here by reflection because the enemy
		// itself is destroyed after the frame.
		Transform dead = (Transform)typeof(EnemyAI).GetField("dead", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(enemy);
		Assert.True(enemy == null);
		// The ragdoll is copied, not moved. The copy stands at the enemy's position (3, 0, 4), and
		// its child named Arm takes the 45° about z of the enemy's own Arm.
		Assert.NotSame(ragdoll.transform, dead);
		Assert.Equal(new Vector3(3f, 0f, 4f), dead.position);
		Assert.Equal(45f, dead.Find("Arm").localEulerAngles.z, 3);
	}

	[Fact]
	public void HitsOnABreakableKillItsEnemyAndTurnOffItsParts()
	{
		Add<EnemyManager>("EnemyManager");
		EnemyAI enemy = Enemy("SoldierBadNPC", EnemyAI.State.walk);
		// Wire adds children for the parts fields. The test gives body and head colliders, the
		// falling part a kinematic body and the task part an animation, so it can see each turned
		// off, dropped or played.
		TurnOffComponents parts = Wire(enemy.GetComponent<TurnOffComponents>());
		parts.body.AddComponent<CapsuleCollider>();
		parts.head.AddComponent<SphereCollider>();
		parts.objToBeFall.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		parts.objToPerformTask.gameObject.AddComponent<Animation>();
		BreakableWithPerson glass = Add<BreakableWithPerson>("Glass");
		glass.enemy = enemy.transform;
		int bodyShots = 0;
		EnemyManager.BodyShot onBodyShot = () => bodyShots++;
		EnemyManager.ShowBodyShot += onBodyShot;
		Frame();
		// One hit on the glass counts a body shot, kills its enemy and destroys the glass. The
		// enemy's colliders go off, the falling part is unparented with physics on, and the task
		// animation plays.
		glass.ApplyDamage(1f);
		EnemyManager.ShowBodyShot -= onBodyShot;
		Frame();
		Assert.Equal(1, bodyShots);
		Assert.True(enemy.animation_.IsPlaying("death") && glass == null);
		Assert.False(parts.body.GetComponent<CapsuleCollider>().enabled || parts.head.GetComponent<SphereCollider>().enabled);
		Assert.Null(parts.objToBeFall.parent);
		Assert.False(parts.objToBeFall.GetComponent<Rigidbody>().isKinematic);
		Assert.True(parts.objToPerformTask.GetComponent<Animation>().isPlaying);
	}

	[Fact]
	public void PathEndRaisesItsEventAndAPhoneCallIdlesTheEnemy()
	{
		Add<EnemyManager>("EnemyManager");
		EnemyAI caller = Enemy("Caller", EnemyAI.State.walk);
		SplineMoveEvents events = caller.gameObject.AddComponent<SplineMoveEvents>();
		caller.GetComponent<splineMove>().pathEnd.AddListener(events.ReachedAtEndPoint_CallForBombBlast);
		events.objToBeActive = New("Bomb", null, false);
		// At 2 m/s the 10 m path takes 5 s. The caller is still walking at 4.9 s and idle by 5.1
		// s, after pathEnd has called the listener; the bomb shows about 3 s later.
		Run(4.9f);
		Assert.True(caller.animation_.IsPlaying("walk"));
		Run(0.2f);
		Assert.Equal(EnemyAI.State.idle, caller.currentState);
		Assert.True(caller.animation_.IsPlaying("idle"));
		Run(3f);
		Assert.True(events.objToBeActive.activeSelf);
	}

	[Fact]
	public void LevelControllerAlertsOnceSlowsDownResumesAndKillsTheGroup()
	{
		Add<EnemyManager>("EnemyManager");
		// The level is given a camera tagged MainCamera.
		Add<Camera>("Camera").tag = "MainCamera";
		EnemyAI soldier = Enemy("SoldierBadNPC", EnemyAI.State.walk), walker = Enemy("Walker", EnemyAI.State.walk), sniper = Enemy("SoldierBadNPCSniper");
		// The sniper also gets an AI with a nav agent and a body part whose DamageManager points
		// back at it; it is listed as the level's NPC enemy.
		AI npc = sniper.gameObject.AddComponent<AI>();
		npc.agent = npc.gameObject.AddComponent<NavMeshAgent>();
		Add<DamageManager>("Body", npc.transform).enemy = npc.transform;
		LevelController level = Add<LevelController>("Level");
		level.simpleEnemies = new[] { soldier.transform };
		level.crowd = new[] { walker.transform };
		level.npcEnemies = new[] { npc };
		level.otherProps = new Transform[0];
		Frame();
		GameObject alarm = New("Alarm");
		alarm.AddComponent<BoxCollider>();
		alarm.AddComponent<AlertEnemies>().tagToBeCompared = "Player";
		// Tripping the alarm alerts the simple enemies and the crowd and widens the NPC's shoot
		// range to 100000000. A later AlertEnemies call leaves a soldier set back to walk alone,
		// so the alert happens only once.
		alarm.SendMessage("OnTriggerEnter", Player());
		Assert.Equal(new[] { EnemyAI.State.alert, EnemyAI.State.alert }, new[] { soldier.currentState, walker.currentState });
		Assert.Equal(100000000f, npc.shootRange);
		soldier.ChangeState(EnemyAI.State.walk);
		level.AlertEnemies();
		Assert.Equal(EnemyAI.State.walk, soldier.currentState);
		// SlowDown(0.5) holds path motion (z unchanged over 1 s), sets the walk animation speed to
		// 0.5 and stops the nav agent. SlowDown(1) lets both move again.
		level.SlowDown(0.5f);
		float z = soldier.transform.position.z;
		Run(1f);
		Assert.Equal(z, soldier.transform.position.z);
		Assert.Equal(0.5f, soldier.animation_["walk"].speed);
		Assert.True(npc.agent.isStopped);
		level.SlowDown(1f);
		Run(0.5f);
		Assert.True(soldier.transform.position.z > z);
		Assert.False(npc.agent.isStopped);
		// KillOtherEnemy puts the NPC's EnemyAI into death; Blast plays death on the simple enemy
		// and on the crowd.
		level.KillOtherEnemy();
		Assert.Equal(EnemyAI.State.death, sniper.currentState);
		level.Blast();
		Assert.True(soldier.animation_.IsPlaying("death") && walker.animation_.IsPlaying("death"));
	}

	[Fact]
	public void LevelControllerTurnsEnemiesOnASecondApartAndAlertsTheHostageOrTheEnemy()
	{
		Add<EnemyManager>("EnemyManager");
		EnemyAI hostage = Enemy("Hostage", EnemyAI.State.hostage), captor = Enemy("SoldierBadNPC", EnemyAI.State.hostageVillan);
		// Both parents start inactive, so only TurnOnEnemies shows them: the first listed at once,
		// the second about a second later.
		hostage.transform.parent.gameObject.SetActive(false);
		captor.transform.parent.gameObject.SetActive(false);
		LevelController level = Add<LevelController>("Level");
		level.simpleEnemies = new[] { hostage.transform, captor.transform };
		level.hostage = hostage.transform;
		level.enemy = captor.transform;
		level.TurnOnEnemies();
		Assert.True(hostage.gameObject.activeInHierarchy);
		Assert.False(captor.gameObject.activeInHierarchy);
		Run(1.05f);
		Assert.True(captor.gameObject.activeInHierarchy);
		Frame();
		// Killing the hostage sends the captor to alert. With both reset, killing the captor makes
		// the hostage run.
		hostage.ChangeState(EnemyAI.State.death);
		Assert.True(captor.animation_.IsPlaying("alert"));
		hostage.ChangeState(EnemyAI.State.hostage);
		captor.ChangeState(EnemyAI.State.hostageVillan);
		captor.ChangeState(EnemyAI.State.death);
		Assert.True(hostage.animation_.IsPlaying("run"));
	}

	[Fact]
	public void TriggersAlertTheAIOnceAndWakeEnemies()
	{
		Add<EnemyManager>("EnemyManager");
		Collider player = Player();
		// Wire gives the alert an AI, a fail sign and paths. The player's entry turns the AI and
		// its patrol off and shows the sign, and the AI comes back on after about 0.5 s.
		Alert alert = Wire(Add<Alert>("Alert"));
		alert.SendMessage("OnTriggerEnter", player);
		Assert.False(alert.AIComponent.enabled || alert.AIComponent.walkOnPatrol);
		Assert.True(alert.alertGameFail.activeSelf);
		Run(0.55f);
		Assert.True(alert.AIComponent.enabled);
		Alert idle = Wire(Add<Alert>("IdleAlert"));
		// With isIdle set, AlertIt points the AI's waypoint group at the alert path.
		idle.isIdle = true;
		idle.AlertIt();
		Assert.Same(idle.alertPath, idle.AIComponent.waypointGroup);

		GameObject alarm = New("Alarm");
		alarm.AddComponent<BoxCollider>();
		alarm.AddComponent<AlertEnemies>().tagToBeCompared = "Player";
		int alerts = 0;
		AlertEnemies.EnemiesAlerted onAlert = () => alerts++;
		AlertEnemies.OnEnemiesAlerted += onAlert;
		// Two entries raise the alerted event only once, and about a second later the alarm's
		// collider is off.
		alarm.SendMessage("OnTriggerEnter", player);
		alarm.SendMessage("OnTriggerEnter", player);
		AlertEnemies.OnEnemiesAlerted -= onAlert;
		Assert.Equal(1, alerts);
		Run(1.05f);
		Assert.False(alarm.GetComponent<BoxCollider>().enabled);

		ActivateEnemy wake = Add<ActivateEnemy>("Wake");
		wake.enemies = new List<GameObject> { New("Sleeper", null, false) };
		// The entry wakes each listed enemy and deactivates the trigger's own object.
		wake.SendMessage("OnTriggerEnter", player);
		Assert.True(wake.enemies[0].activeSelf);
		Assert.False(wake.gameObject.activeSelf);
		CutSceneOver over = Add<CutSceneOver>("CutSceneOver");
		over.enemyAI = new[] { Enemy("Walker") };
		over.objToBeVisible = New("Sign", null, false);
		// ResumeGame makes each listed enemy walk and shows the sign.
		over.ResumeGame();
		Assert.True(over.enemyAI[0].animation_.IsPlaying("walk") && over.objToBeVisible.activeSelf);
	}

	[Fact]
	public void CopsDieInTurnOnceEachAndSneakersSitStandAndRun()
	{
		Add<EnemyManager>("EnemyManager");
		EnemyAI first = Enemy("Cop1"), second = Enemy("Cop2");
		int deaths = 0;
		EnemyManager.EnemyDeathByEnemy onDeath = () => deaths++;
		EnemyManager.OnEnemyDeathByEnemy += onDeath;
		// With timeForDeath 1 the cops die one a second in list order. Calling DeathByEnemy again
		// on the dead first cop adds no death, so the count stays at two.
		Level10Mechanism level = Add<Level10Mechanism>("Level10");
		level.copsArray = new[] { first.transform, second.transform };
		level.timeForDeath = 1f;
		Run(1.1f);
		Assert.True(first.isDied && first.animation_.IsPlaying("death"));
		Assert.False(second.isDied);
		first.DeathByEnemy();
		Run(1f);
		EnemyManager.OnEnemyDeathByEnemy -= onDeath;
		Assert.True(second.isDied);
		Assert.Equal(2, deaths);
		// By 6.05 s the first cop, dead for about 5 s, is destroyed, while the second, dead for
		// about 4 s, remains.
		Run(3.95f);
		Assert.True(first == null);
		Assert.False(second == null);

		EnemyAI sneaker = Enemy("Sneaker", EnemyAI.State.walk);
		SWSExtensionSneak sneak = sneaker.gameObject.AddComponent<SWSExtensionSneak>();
		sneak.sitPrefix = "sit";
		sneak.standPrefix = "stand";
		Frame();
		// Stopping for 1 s plays sit, then stand with no progress along the path; about 0.75 s
		// later the sneaker runs on.
		sneak.StopAtThisPointForSeconds(1f);
		float z = sneaker.transform.position.z;
		Assert.True(sneaker.animation_.IsPlaying("sit"));
		Run(1.05f);
		Assert.True(sneaker.animation_.IsPlaying("stand"));
		Assert.Equal(z, sneaker.transform.position.z);
		Run(0.75f);
		Assert.True(sneaker.animation_.IsPlaying("run"));
		Assert.True(sneaker.transform.position.z > z);
	}

	[Fact]
	public void GroupPartsPlaceFriendsFlashMuzzlesReportHealthAndRemoveTheDead()
	{
		// Wire makes friends and friendsPos children; the friend is expected to take the place's
		// local position (1, 2, 3).
		HasFriends friends = Wire(Add<HasFriends>("Friends"));
		New("Friend", friends.friends);
		New("Place", friends.friendsPos).transform.localPosition = new Vector3(1f, 2f, 3f);
		MuzzleHandler muzzle = Wire(Add<MuzzleHandler>("Muzzle"));
		muzzle.shouldShow = true;
		muzzle.timeInShowingMuzzle = 1f;
		// A fixed seed makes the corpse's choice among death1 to death4 repeatable.
		Random.InitState(3);
		Animation corpse = Add<Animation>("Corpse");
		corpse.gameObject.AddComponent<Death>();
		Frame();
		Assert.Equal(new Vector3(1f, 2f, 3f), friends.friends.GetChild(0).localPosition);
		Assert.Contains(Enumerable.Range(1, 4), i => corpse.IsPlaying("death" + i));
		Assert.False(muzzle.muzzleFlash.enabled);
		// The flash comes on after about 1 s and is off within 2 s of StopMuzzle; by then the
		// corpse has been destroyed.
		Run(1.04f);
		Assert.True(muzzle.muzzleFlash.enabled);
		muzzle.StopMuzzle();
		Run(2f);
		Assert.False(muzzle.muzzleFlash.enabled);
		Run(3f);
		Assert.True(corpse == null);
		Add<EnemyManager>("EnemyManager");
		// Damage subtracts from health, 100 - 30 = 70, and a log line containing OnEnemyHit () is
		// expected.
		EnemyHealth health = Add<EnemyHealth>("Health");
		health.health = 100f;
		health.Damage(30f);
		Assert.Equal(70f, health.health);
		Assert.True(Logged("OnEnemyHit ()"));
	}
}
