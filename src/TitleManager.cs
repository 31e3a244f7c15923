/*
 * Runs the title scene: Start plays music, adds an animated running sprite and shifts the play
 * button by the aspect factor, while Update spins the ground and the lava ball. Buttons reach the
 * public handlers by message; HandleDifficulty swaps the menu for difficulty choices, and PlayGame
 * and BestTimes set the loader's destination and load the loader scene.
 */
using System;
using UnityEngine;

public class TitleManager : MonoBehaviour {

	public Rigidbody lavaball;
	public Transform ground;
	public AudioSource click;
	public AudioSource music;
	
	public SpriteManager 	spriteManager;
	private Sprite			sprite;
	private UVAnimation 	spriteAnimation_Big;
	
	private Camera m_camera;
	private Vector3 m_cameraPosition;
	private Vector3 m_position;
	private GameObject gameSpriteObject;
	
	// Use this for initialization
	void Start () {
		m_cameraPosition = ground.transform.position;
		
		//we are at the title...fire up the music...
		if(AudioManager.soundEnabled) {
			if(music) music.Play ();
		}
		
		Vector3 position = new Vector3(0, 2.2f, -7f);
		gameSpriteObject = new GameObject("Person");
		gameSpriteObject.transform.position = position;
		
		sprite = spriteManager.AddSprite(gameSpriteObject, 0.75f, 1.2f, 0, 168, 100, 168, true);

		spriteAnimation_Big = new UVAnimation();
		spriteAnimation_Big.BuildUVAnim (spriteManager.PixelCoordToUVCoord(0, 168), spriteManager.PixelSpaceToUVSpace(100, 168), 5, 3, 12, 40.0f);
		// PlayAnim below finds this animation by the name set here.
		spriteAnimation_Big.name="Run";
		spriteAnimation_Big.loopCycles = -1;
		sprite.AddAnimation(spriteAnimation_Big);
		sprite.PlayAnim("Run");
		
		Transform guiTransform = GameObject.Find("GUIPlay").transform;
		
		Vector3 pos = guiTransform.transform.position;
		pos.x *= UiFix.getAR_x();
		guiTransform.transform.position = pos;
		
	}
	
	// Update is called once per frame
	void Update () {
		lavaball.AddTorque(new Vector3(-1, 0, 0));
		
		m_position = m_cameraPosition;
		// Each frame starts from the saved position, so the jitter of at most 0.02 up or down
		// never accumulates.
		m_position.y += 0.02f * Mathf.Sin(UnityEngine.Random.value * Mathf.PI * 2);
		ground.transform.position = m_position;
		// Scaling by deltaTime turns the ground 275 degrees per second at any frame rate.
		ground.transform.Rotate(Vector3.up * -275 * Time.deltaTime);
	}
	
	public void PlayGame() {
        if (AudioManager.soundEnabled)
            if(click) click.Play ();
		
		LoadScreenManager.message = string.Empty;
		LoadScreenManager.nextLevel = "03_LevelSelect";
		
		Application.LoadLevel("05_loader");
	}
	
	public void HandleDifficulty() {
        if (AudioManager.soundEnabled)
            if(click) click.Play ();
		
		// This reaches this object and its children, where the title buttons hide and the
		// difficulty buttons show.
		this.gameObject.BroadcastMessage("SetDifficulty", null, SendMessageOptions.DontRequireReceiver);
	}
	
	public void BestTimes() {
        if (AudioManager.soundEnabled)
            if(click) click.Play ();
		
		LoadScreenManager.message = string.Empty;
		LoadScreenManager.nextLevel = "07_Scores";
		Destroy ();
		
		Application.LoadLevel("05_loader");
	}
	
	//trying to make sure this level is totally dead...see if
	//we can strip opengl cursor
	public void Destroy() {
		
		//Destroy all known objects...
		Destroy (this.gameObject);
		
		// The sprite is handed back to the manager before its reference is cleared.
		if(sprite != null) {
			spriteManager.RemoveSprite (sprite);
		}
		
		spriteAnimation_Big = null;
		sprite = null;

		//get those stray effects...
		GameObject[] goArray = (GameObject[]) GameObject.FindObjectsOfType(typeof(GameObject));
		foreach(GameObject go in goArray)
		{
			Destroy (go);
		}
	}
}
