/*
 * Runs one island level: Awake copies targets and a difficulty-dependent time limit from the
 * shared Level data, Start and init build sprites and zero the counters, and Begin starts play
 * with a once-a-second countdown. Handlers for people, huts, statues and time pickups bump
 * counters and call updateDisplay, which redraws the stats text and judges win or loss;
 * updateTimer, HandleBowlingComplete and FixedUpdate can also end the round. Three kinds of level
 * follow from the targets: timed (followers but no unbelievers, survive until the clock runs out
 * without burning a follower or building), bowling (a statue target) and the rest. Outcomes reach
 * the GUI only through broadcast messages, and buttons either replay in place or tear everything
 * down and go through the loader scene.
 */
using System;
using UnityEngine;
using System.Collections;
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;
	public bool pause = true;
	public GameObject guiContainer;
	public GameObject guiIntroContainer;
	public GameObject background;
	/// <summary>
	/// Running count of person sprites made this round, unbelievers and followers together; each
	/// new sprite takes it as its index, so no two share one.
	/// </summary>
	private int peopleDisplayCreated = 0;
	/// <summary>
	/// Cap on person sprites made up front for each kind; extra unbelievers are made one per kill.
	/// </summary>
	private int peopleDisplayMax = 16;
	public int unbelieversTarget = 0;
	public int unbelieversKilled = 0;
	public int followersTarget = 0;
	public int followersKilled = 0;
	public int buildingsTarget = 3;
	public int buildingsDestroyed = 0;
	public int moaiTarget = 0;
	public int moaiKilled = 0;
	/// <summary>
	/// Zero-based count of finished bowling throws; the display shows it plus one.
	/// </summary>
	public int moaiAttempt = 0;
	public int moaiAttempts = 2;
	public float levelTime = 0;
	private ArrayList	m_unbelieverSpriteArray = new ArrayList();
	private ArrayList m_followerSpriteArray = new ArrayList();
	private ArrayList m_birdsEyeSpriteArray = new ArrayList();
	private ArrayList m_waterArray = new ArrayList();
	public SpriteManager spriteManagerDynamic; 
	public SpriteManager spriteManagerStatic; 
	
	private int m_waterSize = 6;
	private int m_waterTileSize = 30;
	public GameObject 	flamerPrefab;
	public Lavaball 	player;
	public Camera		mainCamera;
	public AudioSource  click;
	public AudioSource[] screams;
	public AudioSource 	sfxWellDone;
	public AudioSource 	sfxTime;
	public AudioSource 	sfxFire;
	public GUIText 	textStats;
	public GUIText textTimer;
	public GUIText   textGameOver;
	public GUIText  textDescription;
	
	private AudioSource 	sfxScream;
	/// <summary>
	/// True for levels with followers but no unbelievers, where the player must outlast the clock
	/// instead of hunting.
	/// </summary>
	private bool m_timedLevel = false;
	/// <summary>
	/// Set once the round has ended by time-out or game over, so FixedUpdate does not call
	/// HandleGameOver again for the dead player.
	/// </summary>
	private bool m_resetting = false;
	private UnbelieverSprite	m_unbelieverSprite;
	private FollowerSprite m_followerSprite;
	private BirdsEyeSprite m_birdsEyeSprite;
	private float m_horizontal;
	private float m_vertical;
	private Sprite m_sprite;
	private Water m_water;
	/// <summary>
	/// Time.time at which the countdown started, moved later by pauses and time bonuses so the
	/// remaining time grows.
	/// </summary>
	private float m_timer = 0.0f;
	private bool m_levelComplete = false;
	private bool m_isBowlingLevel = false;
	public float startDelay = 1.0f;
	private FollowCamera m_followCamera;
	private LevelData m_levelData;
	private float m_pausedTime = 0.0f;
	private float m_seconds = 0.0f;
	private TimeSprite m_timeSprite;
	/// <summary>
	/// Flips every physics step so sprite logic runs on every second step only.
	/// </summary>
	private bool m_toggle = false;
	/// <summary>
	/// Guards HandleBowling so one throw schedules only one HandleBowlingComplete.
	/// </summary>
	private bool m_bowlingReset = false;
	private int m_screams;
	/// <summary>
	/// Seconds added by time pickups, counted back into the time taken shown at the end.
	/// </summary>
	private float m_collectedTime = 0.0f;
	
	
	void Awake()
	{
		Instance = this;
		m_levelData = (LevelData)Level.Instance().levelData[Level.Instance().currentLevel];
		unbelieversTarget = m_levelData.unbelieversTarget;
		followersTarget = m_levelData.followersTarget;
		buildingsTarget = m_levelData.buildingsTarget;
		moaiTarget = m_levelData.moaiTarget;
		
		// Any difficulty other than MEDIUM or HARD, null included, falls to the default and gets
		// the easy time limit.
		switch(Level.Instance().difficulty)
		{
			default:
				levelTime = m_levelData.levelTimeEasy;
				break;
			case "MEDIUM":
				levelTime = m_levelData.levelTimeMedium;
				break;
			case "HARD":
				levelTime = m_levelData.levelTimeHard;
				break;
		}
		
		// Cached so playScream can pick a clip index from 0 to this count minus one.
		m_screams = screams.Length;
		pause = true;
		iPhoneSettings.screenCanDarken = false;
	}
	
	// Use this for initialization
	void Start ()
	{
		// The player stays inactive until Begin, so its scripts and physics do not run during the
		// intro.
		player.gameObject.active = false;
		m_followCamera = (FollowCamera)mainCamera.GetComponent("FollowCamera");
		init();
	}
	
	public void Begin()
	{
		if (AudioManager.soundEnabled &&  click != null)
		{
			click.Play();
		}
		
		
		Debug.Log(Level.Instance().currentLevel + " : "+ Level.Instance().levelData[Level.Instance().currentLevel] + " Difficulty : " +Level.Instance().difficulty);
		textDescription.enabled = false;
		guiIntroContainer.active = false;
		background.active = false;
		gameObject.BroadcastMessage("GameBegun",null,SendMessageOptions.DontRequireReceiver);
		
		pause = false;
		player.gameObject.active = true;
		//Disable Sleep
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// The countdown starts now; updateTimer runs at once and then every second.
		m_timer = Time.time;
		InvokeRepeating("updateTimer",0.0f,1.0f);
		// A time pickup is made only when the level repeats bonuses, and only when none exists
		// yet.
		if (m_timeSprite == null && m_levelData.timeBonusRepeat > 0)
		{
			CreateTimeSprite();
		}
		
	}
	
	public void updateDisplay()
	{
		Debug.Log ("Update Display Called " + moaiKilled + " moaiTarget: " + moaiTarget + " moaiAttempt: " + moaiAttempt);
		textStats.lineSpacing = 0.8f;
		
		if (m_isBowlingLevel)
		{
			// ToString("00") pads to two digits, so 3 of 12 statues reads STATUES 03/12; the
			// attempt shown is one-based.
			int attempt = moaiAttempt + 1;
			textStats.text = "STATUES " + moaiKilled.ToString("00") + "/" + moaiTarget.ToString("00") + "\n";
			textStats.text += "ATTEMPTS " + attempt.ToString("00") + "/" + moaiAttempts.ToString("00") + "\n";
		}
		else
		{
			textStats.text = string.Empty;
			if (unbelieversTarget > 0)
			textStats.text += "UNBELIEVERS " + unbelieversKilled.ToString("00") + "/" + unbelieversTarget.ToString("00") + "\n";
			if (followersTarget > 0)
			textStats.text += "FOLLOWERS " + followersKilled.ToString("00") + "/" + followersTarget.ToString("00") + "\n";
			if (buildingsTarget > 0)
			textStats.text += "BUILDINGS " + buildingsDestroyed.ToString("00") + "/" + buildingsTarget.ToString("00") + "\n";
			
			// Non-timed win: enough unbelievers burned, no follower burned and exactly the
			// building target destroyed; with a target of 3, the third hut completes the level
			// once the other two conditions also hold.
			if (unbelieversKilled >= unbelieversTarget && followersKilled == 0 && buildingsDestroyed == buildingsTarget && ! m_timedLevel)
			{
				HandleLevelComplete();
			}
			
			if (m_timedLevel)
			{
				// In a timed level, burning any follower or any building ends the round at once.
				if (followersKilled > 0 || buildingsDestroyed > 0)
				{
					stopFollowers();
					HandleGameOver();
				}
			}
		}
	}
	
	public void updateTimer()
	{
		// Remaining seconds: with levelTime 60 and play started at Time.time 10, a tick at 25
		// gives 45; bonuses and pauses move m_timer, not levelTime.
		m_seconds = levelTime - (Time.time - m_timer);
		if (m_seconds  > 0)
		{
			textTimer.text = m_seconds.ToString("00");
		}
		else
		{
			m_seconds = 0;
			textTimer.text = m_seconds.ToString("00");
			if (m_timedLevel)
			{
				// At zero a timed level is won if no unbeliever was burned and lost otherwise.
				if (unbelieversKilled == 0)
				{
					stopFollowers();
					HandleLevelComplete();
				}
				else
				{
					HandleGameOver();
				}
			}
			else
			{
				// In other levels running out of time kills the player; CancelInvoke stops the
				// ticks and any pending pickup, and m_resetting keeps FixedUpdate from also
				// calling HandleGameOver.
				gameObject.BroadcastMessage("RevealTimeUp",null,SendMessageOptions.DontRequireReceiver);
				player.freeze();
				player.isDead = true;
				CancelInvoke();
				m_resetting = true;
			}
		}
		
	}
	
	//=============================================================================
	//  Setup Level
	//=============================================================================
	void init()
	{
		
		m_levelComplete = false;
		m_collectedTime = 0.0f;
		textDescription.text = m_levelData.levelObjective;
		textGameOver.enabled =false;
		peopleDisplayCreated = 0;
		player.reset();
		player.transform.position = m_levelData.startPosition;
		Debug.Log ("Initilising at " + m_levelData.startPosition + " Lavaball Position is " + player.transform.position);
		// Birds-eye, water and people sprites are all made before the timed and bowling flags are
		// set and the counters zeroed.
		CreateBirdsEyeSprites();
		CreateWaterSprites();
		
		if (unbelieversTarget > 0)
		{
			CreateUnbelieverSprites();
		}
		if (followersTarget > 0)
		{
			CreateFollowerSprites();
			
		}
		// Timed mode is chosen only when followers exist and unbelievers do not.
		if (followersTarget > 0 && unbelieversTarget == 0)
		{
			m_timedLevel = true;
		}
		else
		{
			m_timedLevel = false;
		}
		
		// Bowling state is reset here so a retry starts from the first attempt with no statues
		// counted.
		if (moaiTarget > 0)
		{
			m_isBowlingLevel = true;
			moaiAttempt = 0;
			moaiKilled = 0;
			Moai.resetAll();
			m_bowlingReset = false;
		}
		
		spriteManagerDynamic.SortDrawingOrder();
		m_resetting = false;
		// Counters are zeroed before updateDisplay below, which also runs the win and loss checks.
		unbelieversKilled = 0;
		followersKilled = 0;
		buildingsDestroyed = 0;
		float inset = 4.0f;
		// Scales the background four pixels past the aspect factor each way; on a 480-wide screen
		// that adds about 0.008.
		float x = UiFix.getAR_x() + inset / Screen.width;
		background.transform.localScale = new Vector3 (x, 1 + inset / Screen.height, 1.0f);
		
		
		// Needs an object named GUIPause in the scene; Find returns null otherwise and the next
		// line throws.
		Transform pause_transform = GameObject.Find( "GUIPause" ).transform;

		Vector3 offset_vector = new Vector3(220.0f, -140.0f, 0.0f);
		// Only x follows the aspect factor, so the pause button moves sideways with screen width
		// and keeps its height offset.
		offset_vector.x *= UiFix.getAR_x();
		
		pause_transform.transform.position = offset_vector;
		
		
		updateDisplay();
	}
	
	/// <summary>
	/// Repeats the start-of-play steps of Begin without hiding the intro GUI or broadcasting
	/// GameBegun; used for retries.
	/// </summary>
	void restart()
	{
		init();
		player.gameObject.active = true;
		m_timer = Time.time;
		InvokeRepeating("updateTimer",0.0f,1.0f);
		if (m_timeSprite == null && m_levelData.timeBonusRepeat > 0)
		{
			CreateTimeSprite();
		}
	}
	
	void CreateWaterSprites()
	{
		// Water lives on the static sprite manager and RemoveDynamicSprites leaves it, so this
		// guard keeps a retry from adding a second grid.
		if (m_waterArray.Count > 0)
		{
			return;
		}
		
		m_water = new Water(spriteManagerStatic);
		// A 6 by 6 grid of 30-unit tiles about the origin: offset 3 makes the first and third
		// arguments run from -90 to 60 in steps of 30, all at -17.
		int offSet = m_waterSize/2;
		for (int n = 0; n < m_waterSize; n++)
		{
			for (int i = 0; i < m_waterSize; i++)
			{
				m_sprite = m_water.AddSprite((n - offSet)*m_waterTileSize,-17.0f,(i - offSet) * m_waterTileSize, m_waterTileSize);
				m_waterArray.Add (m_sprite);
			}
		}
		
	}
	
	void CreateUnbelieverSprite()
	{
		UnbelieverSprite displaySprite = new UnbelieverSprite();
		displaySprite.spriteManager = spriteManagerDynamic;
		displaySprite.camera = mainCamera;
		displaySprite.speed = m_levelData.speed;
		// Takes the shared person index before it is bumped, so unbelievers and followers never
		// share one.
		displaySprite.AddSprite(peopleDisplayCreated);
		m_unbelieverSpriteArray.Add(displaySprite);
		peopleDisplayCreated ++;
	}
	
	void CreateUnbelieverSprites()
	{		
		// At most 16 up front; with a target of 20 the other four arrive one per kill in
		// HandlePersonCollision.
		int count = Math.Min(peopleDisplayMax,unbelieversTarget);
		for (int n = 0; n < count; n++)
		{
			CreateUnbelieverSprite();
		}
	}
	
	void CreateFollowerSprites()
	{		
		int count = Math.Min(peopleDisplayMax, followersTarget);
		for (int n = 0; n < count; n++)
		{
			CreateFollowerSprite();
		}
	}
	
	void CreateFollowerSprite()
	{
		FollowerSprite displaySprite = new FollowerSprite();
		displaySprite.spriteManager = spriteManagerDynamic;
		// Followers are given the player as their target.
		displaySprite.target = player.gameObject;
		displaySprite.speed = m_levelData.speed;
		displaySprite.camera = mainCamera;
		displaySprite.AddSprite(peopleDisplayCreated);
		peopleDisplayCreated ++;
		m_followerSpriteArray.Add(displaySprite);
		
	}
	
	void CreateBirdsEyeSprites()
	{		
		// One sprite per tree, indexed by its position in Tree.trees.
		int count = Tree.trees.Count;
		
		for (int n = 0; n < count; n++)
		{
			BirdsEyeSprite displaySprite = new BirdsEyeSprite();
			displaySprite.spriteManager = spriteManagerDynamic;
			displaySprite.AddSprite(n);
			m_birdsEyeSpriteArray.Add(displaySprite);
		}
	}
	
	void playScream()
	{
		if (AudioManager.soundEnabled)
		{
			// Random.Range with ints excludes the upper bound, so the index stays within the
			// array.
			int index = UnityEngine.Random.Range(0,m_screams);
			sfxScream = screams[index];
			sfxScream.Play();
		}
	}
	
	public void HandlePersonCollision(GameObject gameObject)
	{
		
		// Contacts after death are ignored so a dead player cannot add kills.
		if (player.isDead)
		{
			return;
		}
		
		int index = m_unbelieverSpriteArray.Count;
		
		// Searches from the end; a sprite already flaming is skipped so touching a burning person
		// counts only once.
		while( index > 0 )
		{
			index--;
			m_unbelieverSprite = (UnbelieverSprite) m_unbelieverSpriteArray[index];
			if (gameObject == m_unbelieverSprite.gameObject && m_unbelieverSprite.isFlaming == false)
			{
				playScream();
				m_unbelieverSprite.setFlamer();
				unbelieversKilled ++;
				updateDisplay();
				//Create a new unbeliever; peopleDisplayCreated also counts the followers made at the start
				if (( peopleDisplayCreated - Math.Min(peopleDisplayMax, followersTarget) < unbelieversTarget))
				{
					// Example with 20 unbelievers and 4 followers: setup makes 16 plus 4, so the
					// count is 20; each kill adds one while the count minus 4 is below 20, giving
					// four replacements.
					CreateUnbelieverSprite();
				}
				return;
			}
		}
		
		index = m_followerSpriteArray.Count;
		
		while( index > 0 )
		{
			index--;
			m_followerSprite= (FollowerSprite) m_followerSpriteArray[index];
			if (gameObject == m_followerSprite.gameObject && m_followerSprite.isFlaming == false)
			{
				m_followerSprite.setFlamer();
				playScream();
				followersKilled ++;
				updateDisplay();
				return;
			}
		}
	}
	
	void stopFollowers()
	{
		int index = m_followerSpriteArray.Count;
		
		while( index > 0 )
		{
			index--;
			m_followerSprite = (FollowerSprite) m_followerSpriteArray[index];
			// Marks every follower for removal; FixedUpdate destroys them on later steps.
			m_followerSprite.kill = true;
		}
	}
	
	public void HandleBowling()
	{
		// Only the first call per throw schedules the result; later calls are dropped until the
		// throw is judged.
		if (m_bowlingReset)
		{
			return;
		}
		m_bowlingReset = true;
		// The throw is judged five seconds after the first call, counting any HandleMoaiCollision
		// calls in between.
		Invoke("HandleBowlingComplete",5.0f);
	}
	
	public void HandleBowlingComplete()
	{
		moaiAttempt++;
		Debug.Log(moaiKilled + " : " + moaiTarget + " : "+ moaiAttempt + " moaiAttempts" + moaiAttempts);
		// With moaiAttempts 2: a first throw short of the target makes attempt 1, which neither
		// wins nor loses, so the player is reset; a second short throw makes 2 and ends the game.
		// Reaching the target on either throw wins.
		if (moaiKilled >= moaiTarget && moaiAttempt <= moaiAttempts)
		{
			HandleLevelComplete();
		} 
		else if (moaiAttempt >= moaiAttempts)
		{
			Debug.Log("GAME OVER moaiAttempt " + moaiAttempt + " moaiAttempts" + moaiAttempts);
			HandleGameOver();
		}
		else
		{
			// Clearing the guard lets the next throw call HandleBowling again.
			m_bowlingReset = false;
			Debug.Log ("Reset");
			player.reset();
			updateDisplay();
		}
	}
	
	public void DelayedRestart()
	{
	}
	
	public void HandleTime()
	{
		// Expects a live time sprite; it is removed before the next one is scheduled.
		m_timeSprite.destroy();
		m_timeSprite = null;
		// Moving the start 10 seconds later adds 10 seconds to what remains; m_collectedTime adds
		// them back into the time taken.
		m_timer += 10.0f;
		m_collectedTime += 10.0f;
		if (AudioManager.soundEnabled &&  sfxTime != null)
		{
			sfxTime.Play();
		}
		// Refreshes the timer text at once instead of waiting for the next tick.
		updateTimer();
		
		// The next pickup appears timeBonusRepeat seconds later; CancelInvoke at the end of the
		// round drops it.
		Invoke("CreateTimeSprite", m_levelData.timeBonusRepeat);
		
	}
	
	void CreateTimeSprite()
	{
		m_timeSprite = new TimeSprite();
		m_timeSprite.spriteManager = spriteManagerDynamic;
		m_timeSprite.AddSprite();
	}
	
	void HandleLevelComplete()
	{
		Debug.Log("RevealWellDone");
		// Stops the countdown and any pending time pickup or bowling result.
		CancelInvoke();
		m_levelComplete = true;
		gameObject.BroadcastMessage("RevealWellDone",null,SendMessageOptions.DontRequireReceiver);
		if (AudioManager.soundEnabled &&  sfxWellDone != null)
		{
			sfxWellDone.Play();
		}
		
		// Bonus seconds are counted back in: limit 60, one 10-second pickup and 25 left gives 60 -
		// 25 + 10 = 45, shown as 045.00; m_seconds comes from the last updateTimer call.
		float levelTimeTaken = levelTime - m_seconds + m_collectedTime;
		textGameOver.enabled = true;
		textGameOver.text = "\nTIME TAKEN " + levelTimeTaken.ToString("000.00");
		
		Debug.Log (Level.Instance().currentLevel);
		Debug.Log(Level.Instance().levelTimes[Level.Instance().currentLevel]);
		float best = (float) Level.Instance().levelTimes[Level.Instance().currentLevel];
		
		// A stored best of 0 means no time yet, so any finish is saved; otherwise only a faster
		// one replaces it, in PlayerPrefs and in the Level table.
		if (best > 0)
		{
			if (levelTimeTaken < best)
			{
				textGameOver.text += "\nNEW RECORD!!!!";
				PlayerPrefs.SetFloat("islandTime"+Level.Instance().currentLevel,levelTimeTaken);
				Level.Instance().levelTimes[Level.Instance().currentLevel] = levelTimeTaken;
			}
			
		}
		else
		{
			PlayerPrefs.SetFloat("islandTime"+Level.Instance().currentLevel,levelTimeTaken);
			Level.Instance().levelTimes[Level.Instance().currentLevel] = levelTimeTaken;
			textGameOver.text += "\nNEW RECORD!!!!";
		}
	}



	void HandleGameOver()
	{
		Debug.Log ("HandleGameOver");
		// Ends the countdown and pending calls; m_resetting keeps FixedUpdate from repeating this.
		CancelInvoke();
		player.freeze();
		gameObject.BroadcastMessage("RevealGameOver",null,SendMessageOptions.DontRequireReceiver);
		m_resetting = true;
		textGameOver.enabled = true;
		textGameOver.text = Level.Instance().getInsult();
	}
	
	public void HandleHutDestroyed()
	{
		if (AudioManager.soundEnabled && sfxFire != null)
		{sfxFire.Play();}
		buildingsDestroyed++;
		updateDisplay();
	}
	
	void FixedUpdate ()
	{
		// The intro is covered too, since Awake sets pause and only Begin or resume clears it.
		if (pause)
		{
			return;
		}
		
		// Skips every other physics step, halving how often people move and are cleaned up.
		if (m_toggle)
		{
			m_toggle = false;
			return;
		}
		
		m_toggle = true;
		int index = m_unbelieverSpriteArray.Count;
		while( index > 0 )
		{
			index --;
			m_unbelieverSprite = (UnbelieverSprite) m_unbelieverSpriteArray[index];
			if (m_unbelieverSprite.kill)
			{
				// Removing a killed sprite ends this loop, so each list loses at most one sprite
				// per active step and sprites earlier in the list skip their update that step.
				m_unbelieverSprite.destroy();
				m_unbelieverSpriteArray.RemoveAt(index);
				break;
			}
			else
			{
				
				
				m_unbelieverSprite.Update();
			}
			
		}
		
		index = m_followerSpriteArray.Count;
		while( index > 0 )
		{
			index --;
			m_followerSprite = (FollowerSprite) m_followerSpriteArray[index];
			if (m_followerSprite.kill)
			{
				m_followerSprite.destroy();
				m_followerSpriteArray.RemoveAt(index);
				break;
			}
			else
			{
				m_followerSprite.Update();
			}
			
		}
	
		// A death not already handled by time-out, game over or a win ends the round here.
		if (player.isDead == true && m_resetting == false && m_levelComplete == false)
		{
			HandleGameOver();
		}
		
	}
	
	public void HandleRetryClick ()
	{
		if (AudioManager.soundEnabled &&  click != null) 
		{
			click.Play();
		}
		
		gameObject.BroadcastMessage("HideGameOver",null,SendMessageOptions.DontRequireReceiver);
		// Retries in place: sprites and huts are reset and init runs again; the scene is not
		// reloaded.
		replay();
	}
	

	public void HandleMenuClick ()
	{
		if (AudioManager.soundEnabled &&  click != null) 
		{
			click.Play();
		}
		Destroy();
		// Pausing sets the timescale to 0 and it is global, so it is put back before the next
		// scene loads.
		Time.timeScale = 1.0f;
		LoadScreenManager.message = string.Empty;
		LoadScreenManager.nextLevel = "02_Title";
		Application.LoadLevel("05_loader");
	}
	
	public void HandleResumeClick ()
	{
		if (AudioManager.soundEnabled &&  click != null) 
		{
			click.Play();
		}
		gameObject.BroadcastMessage("onResume",null,SendMessageOptions.DontRequireReceiver);
		// Moves the countdown start by however much Time.time advanced since the pause, so the
		// remaining time is kept.
		m_timer += Time.time - m_pausedTime;
		InvokeRepeating("updateTimer",0.0f,1.0f);
		player.resume();		
		m_followCamera.resume();
		pause = false;
		Time.timeScale = 1.0f;
	}
	
	public void HandleMoaiCollision()
	{
		moaiKilled ++;
		updateDisplay();
	}
	
	public void HandlePauseClick()
	{
		// Timescale 0 also stops FixedUpdate; only the updateTimer repeat is cancelled, other
		// pending Invokes stay scheduled.
		Time.timeScale = 0f;
		if (AudioManager.soundEnabled &&  click != null) 
		{
			click.Play();
		}
		gameObject.BroadcastMessage("onPause",null,SendMessageOptions.DontRequireReceiver);
		m_pausedTime = Time.time;
		CancelInvoke("updateTimer");
		player.pause();
		m_followCamera.pause();
		pause = true;
		
	}
	
	public void HandleContinueClick()
	{
		if (AudioManager.soundEnabled &&  click != null) 
		{
			click.Play();
		}
		gameObject.BroadcastMessage("FadeOverlay",null,SendMessageOptions.DontRequireReceiver);
		Destroy();
		// With five levels, finishing index 3 unlocks index 4 in PlayerPrefs and opens level
		// select; finishing index 4 opens the completion scene.
		if (Level.Instance().currentLevel < Level.Instance().levelData.Count - 1)
		{
			Level.Instance().nextLevel = Level.Instance().currentLevel + 1;
			PlayerPrefs.SetInt("island"+Level.Instance().nextLevel,1);
			LoadScreenManager.message = string.Empty;
			LoadScreenManager.nextLevel = "03_LevelSelect";
			Application.LoadLevel("05_loader");
		}
		else
		{
			LoadScreenManager.message = string.Empty;
			LoadScreenManager.nextLevel = "06_Complete";
			Application.LoadLevel("05_loader");
		}
		
	}
	
		
	/// <summary>
	/// Full teardown before leaving the scene: sprites come off both sprite managers, the Hut,
	/// Waypoint and Tree resets run, then every GameObject is destroyed.
	/// </summary>
	void Destroy()
	{
		// A call with an argument resolves to Unity's Object.Destroy, not this parameterless
		// method.
		Destroy(guiContainer);
		Debug.Log ("Destroy Called");
		
		RemoveDynamicSprites();
		Debug.Log ("Destroy water Called");

		int count = m_waterArray.Count;
		while( count > 0 )
		{
			count--;
			m_sprite = (Sprite) m_waterArray[count];
			spriteManagerStatic.RemoveSprite(m_sprite);
		}
		// Water is cleared only here, not in RemoveDynamicSprites, so retries keep the existing
		// grid.
		m_waterArray = new ArrayList();
		Hut.DestroyAll();
		Waypoint.reset();
		Tree.reset();
		if (m_timeSprite != null)
		{
			m_timeSprite.destroy();
		}
		
		GameObject[] objects = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
		foreach (GameObject gameObject in objects)
		{
			Destroy(gameObject);
		}
	}
	
	void RemoveDynamicSprites()
	{
		int count = m_unbelieverSpriteArray.Count;
		while( count > 0 )
		{
			count--;
			m_unbelieverSprite = (UnbelieverSprite) m_unbelieverSpriteArray[count];
			m_unbelieverSprite.destroy();
		}
		
		m_unbelieverSpriteArray = new ArrayList();
		
		count = m_followerSpriteArray.Count;
		while( count > 0 )
		{
			count--;
			m_followerSprite = (FollowerSprite) m_followerSpriteArray[count];
			m_followerSprite.destroy();
		}
		
		m_followerSpriteArray = new ArrayList();
		
		count = m_birdsEyeSpriteArray.Count;
		while( count > 0 )
		{
			count--;
			m_birdsEyeSprite = (BirdsEyeSprite) m_birdsEyeSpriteArray[count];
			m_birdsEyeSprite.destroy();
		}
		
		m_birdsEyeSpriteArray = new ArrayList();
	}
	
	void replay()
	{
		// Old people go first because init adds new sprites to these lists and would otherwise add
		// to the previous round's.
		RemoveDynamicSprites();
		Hut.resetAll();
		restart();
	}
}
