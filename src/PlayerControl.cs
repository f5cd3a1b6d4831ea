/*
 * Runs the falling player. Each physics step turns the input axes into forces, yaw, body tilt,
 * camera zoom, particle, sound and collider sizes, and adds to a speed score. NearMiss receives
 * per-zone overlap counts and builds a combo that is banked into the near-miss score once every
 * zone is left; CloseCall and CollectableHit add points directly. End-phase and finish triggers
 * hand control to the level manager and ring spawner, and finishing rebuilds the level and resets
 * the body to startPos. Any other collision ends the run, stores the scores and best total, and
 * freezes the body.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerControl : MonoBehaviour {

	private Rigidbody playerControlRB;
	private float nearMissCollectVolMax = 0.02f;

	private LevelManager levelManagerScript;
	private RingSpawn ringSpawnScript;

	public float speed = 100;
	public float strafeSpeed = 100;
	public float turnSpeed = 0.00005f;
	private float tiltSpeed = 10;
	private Vector3 newPos = new Vector3 (10f, 0, 3f);
	public GameObject freeFaller;
	public GameObject mainCam;
	public GameObject particles;
	public GameObject particlesCombo;

	public Light splatLight;
	public Light pointLight;

	public Vector3 startPos;

	public bool crashed;
	bool endPhase;

	AudioSource playerSound;

	Camera camMain;

	ParticleSystem particleEmit;
	ParticleSystem particleCombo;

	AudioSource gameSFXSource;

	public AudioClip nearMissCollectClip;
    public AudioClip closeCallCollectClip;
    public AudioClip collectableHitClip;
    public AudioClip crashClip;
    public AudioClip finishClip;

	private float fallSpeed;
	public int speedScore;
	public int nearMissScore;
	public int collectedCur;
	private int nearMissScoreTemp;
	private float speedMulti;

	private float volTempHigh;

	public CapsuleCollider outerCollider;
	public SphereCollider innerCollider;
	public int colliderCount3;
	public int colliderCount2;
	public int colliderCount1;
	/// <summary>
	/// Sum of the three zone counts last reported to NearMiss; zero means no zone is occupied.
	/// </summary>
	int colliderTotal;

	private int objStyle;
	private int objPrefab;
	/// <summary>
	/// Weight for near-miss combo points, set in Start from the stored object style.
	/// </summary>
	private float styleMulti = 1.2f;

    public GameObject nearMissTextPrefab;
    public GameObject collectTextPrefab;
    public GameObject closeCallTextPrefab;
    private TextMesh nearMissText;
    private TextMesh collectText;
    private TextMesh closeCallText;


	private Vector3 freeFallerRot;
	private bool restoreRotation;
	private Quaternion playerControlRot;
	private Quaternion targetRot;

	GPGSHelper GPGSScript;


	void Start () {
		// Initialise variables
		levelManagerScript = FindObjectOfType<LevelManager>();
		ringSpawnScript = FindObjectOfType<RingSpawn>();
		GPGSScript = FindObjectOfType<GPGSHelper>();

		playerControlRB = GetComponent<Rigidbody>();
		fallSpeed = 0f;
		playerControlRot = transform.rotation;
		camMain = mainCam.GetComponent<Camera>();
		particleEmit = particles.GetComponent<ParticleSystem> ();
		particleCombo = particlesCombo.GetComponent<ParticleSystem>();
		// Combo particles start off; NearMiss raises their rate while zones are occupied.
		particleCombo.emissionRate = 0f;

		gameSFXSource = GameObject.FindGameObjectWithTag("Audiocontrol").GetComponent<AudioControl>().SFXPlayer;
		playerSound = GetComponent<AudioSource>();

		// A missing SFXToggle key reads as 0 and mutes; values other than 0 or 1 leave the mute
		// state as it is.
		if (PlayerPrefs.GetInt("SFXToggle") == 0) {
			playerSound.mute = true;
		}
		if (PlayerPrefs.GetInt("SFXToggle") == 1) {
			playerSound.mute = false;
		}

		// Scores start from the stored values that a crash writes back in OnCollisionEnter.
		speedScore = PlayerPrefs.GetInt("ScoreCurrent");
		nearMissScore = PlayerPrefs.GetInt("MissCurrent");
		crashed = false;
		colliderCount1 = 0;
		colliderCount2 = 0;
		colliderCount3 = 0;
		nearMissScoreTemp = 0;
		collectedCur = 0;
		objStyle = PlayerPrefs.GetInt ("ObjStyle");
		objPrefab = PlayerPrefs.GetInt ("ObjPrefab");
		// Style 1 halves near-miss points; every other style, style 2 with any prefab included,
		// scores at 1.2.
		if (objStyle == 1) {
			styleMulti = 0.5f;
		} else if (objStyle != 2 || objPrefab == 4) styleMulti = 1.2f;

		// Places the body at startPos with no velocity before the first physics step.
		SetPlayerStart ();
	}

	void FixedUpdate () {

		// Negative Mouse Y maps to a positive fallSpeed (−0.5 gives 14), positive Mouse Y to a
		// negative one (0.5 gives −20).
		if (CrossPlatformInputManager.GetAxis("Mouse Y") == 0) {
			fallSpeed = 0f;
		} else if (CrossPlatformInputManager.GetAxis("Mouse Y") < 0){
			fallSpeed = CrossPlatformInputManager.GetAxis("Mouse Y")*-28;
		} else if (CrossPlatformInputManager.GetAxis("Mouse Y") > 0){
			fallSpeed = CrossPlatformInputManager.GetAxis("Mouse Y")*-40;
		}

		// After a crash fallSpeed stays 0, so the camera eases back to its rest zoom and offset.
		if (crashed == true){
			fallSpeed = 0f;
		}
			
		// Update camera positions based on falling speed
		camMain.fieldOfView = Mathf.Lerp(camMain.fieldOfView, fallSpeed * -0.1f + 50, Time.deltaTime);
		// With fallSpeed −20 the zoom above heads for 52 and this offset for y 0.6; each step
		// covers only a Time.deltaTime fraction of the gap.
		mainCam.transform.localPosition = Vector3.Lerp(mainCam.transform.localPosition, new Vector3(0, fallSpeed*-0.03f, 0), Time.deltaTime);
		// Player control
		particleEmit.startSpeed = (playerControlRB.velocity.y * -0.3f) + 1;
		// These all scale with downward speed. A velocity.y of −10 gives an outer radius of 26,
		// height 70, centre y 11, inner radius 2.5 and pitch 0.4.
		particleCombo.startSpeed = (playerControlRB.velocity.y * -0.4f) + 1;
		particleEmit.emissionRate = (playerControlRB.velocity.y * -0.7f) + 1;
		playerSound.pitch = (playerControlRB.velocity.y * -0.01f) + 0.3f;
		outerCollider.radius = (playerControlRB.velocity.y * -0.6f) + 20;
		outerCollider.height = (playerControlRB.velocity.y * -2f) + 50;
		outerCollider.center = new Vector3(0, (playerControlRB.velocity.y * -1) + 1, 0);
		innerCollider.radius = (playerControlRB.velocity.y * -0.25f);

		if (crashed == false) {
			// speedMulti runs from 0 at Mouse Y −1 to 100 at +1. With a 0.02 s step, 50 adds 1
			// point per step, and anything under 25 rounds to 0.
			speedMulti = (CrossPlatformInputManager.GetAxis("Mouse Y") + 1) * 50;
			speedScore += Mathf.RoundToInt (speedMulti * Time.deltaTime);
			
			// The body is always pushed down by 22.5 minus fallSpeed: 42.5 at Mouse Y 0.5, 22.5 at
			// 0, and 8.5 at −0.5.
			playerControlRB.AddForce ((fallSpeed - 22.5f) * transform.up);
			playerControlRB.AddForce (CrossPlatformInputManager.GetAxis ("Horizontal") * 55f * transform.right);
			playerControlRB.AddForce (CrossPlatformInputManager.GetAxis ("Vertical") * 55f * transform.forward);
			
			// A ±0.1 dead zone ignores small turn input; each step yaws by Mouse X × 0.1 ×
			// turnSpeed degrees.
			if (CrossPlatformInputManager.GetAxis ("Mouse X") < -0.1 || CrossPlatformInputManager.GetAxis ("Mouse X") > 0.1) {
				Quaternion deltaRotation = Quaternion.Euler (new Vector3 (0f, CrossPlatformInputManager.GetAxis ("Mouse X") * 0.1f * turnSpeed, 0f));
				playerControlRB.MoveRotation (playerControlRB.rotation * deltaRotation);
			}
		}

		// The pitch target mixes both vertical inputs and is clamped to −20…80; for example,
		// Vertical 1 with Mouse Y 1 gives 100, which is clamped to 80.
		float rotationX = CrossPlatformInputManager.GetAxis ("Vertical") * 20 + CrossPlatformInputManager.GetAxis("Mouse Y")*80;
		if (rotationX >= 80) {
			rotationX = 80;
		}
		if (rotationX <= -20) {
			rotationX = -20;
		}
		
		Quaternion target = Quaternion.Euler (rotationX, 0, CrossPlatformInputManager.GetAxis ("Horizontal") * -25);
		// The model tilts toward the target at tiltSpeed per second; the next line then replaces
		// its yaw with 1% of the player's heading.
		freeFaller.transform.localRotation = Quaternion.Lerp (freeFaller.transform.localRotation, target, Time.deltaTime * tiltSpeed);
		freeFaller.transform.localEulerAngles = new Vector3(freeFaller.transform.eulerAngles.x, transform.eulerAngles.y * 0.01f, freeFaller.transform.eulerAngles.z);



	}

	void OnTriggerEnter(Collider other)
	{
		// Both triggers are skipped after a crash, so a crashed player cannot start a phase change
		// or a new level.
		if (other.gameObject.CompareTag ("EndPhase")&& crashed == false) {
			levelManagerScript.EndPhase();
			levelManagerScript.fogOn();
			if (PlayerPrefs.GetInt("SFXToggle") == 1){
				gameSFXSource.PlayOneShot(finishClip, 0.3f);
				}
		}
		if (other.gameObject.CompareTag ("Finish") && crashed == false) {
			// Finishing rebuilds all sections through RingSpawn, then moves the body back to
			// startPos with its velocity cleared.
			levelManagerScript.levelfinish();
			ringSpawnScript.SpawnLevel();
			SetPlayerStart();
		}
	
	}

	void OnCollisionEnter(Collision other) {
		// Contacts with Finish and PointCollider objects are ignored; any other collision ends the
		// run.
		if (other.gameObject.CompareTag ("Finish")) {
		} else if (other.gameObject.CompareTag ("PointCollider")) {
		} else {
			crashed = true;
			// With TunnelsCurrent reset, RingSpawn's next build uses its smallest obstacle count.
			PlayerPrefs.SetInt ("TunnelsCurrent", 0);
			PlayerPrefs.SetInt ("ScoreCurrent", speedScore);
			PlayerPrefs.SetInt ("MissCurrent", nearMissScore);
			// The best score compares the sum of both scores; for example, 300 + 120 = 420
			// replaces a stored best of 400.
			if(PlayerPrefs.GetInt("ScoreBest") < speedScore + nearMissScore){
				PlayerPrefs.SetInt("ScoreBest", speedScore + nearMissScore);
			}
			PlayerPrefs.Save ();
			playerControlRB.velocity = new Vector3(0, 0, 0);
			playerControlRB.angularVelocity = new Vector3(0, 0f, 0);
			playerControlRB.useGravity = false;
			// A kinematic body with zero velocity stays where it hit; nothing in this class turns
			// isKinematic back off.
			playerControlRB.isKinematic = true;
			freeFaller.SetActive(false);
			splatLight.enabled = true;
			pointLight.enabled = false;
			RenderSettings.ambientLight = Color.black;
			particleCombo.emissionRate = 0f;
			particleEmit.emissionRate = 0;
			// Drops any unbanked combo so that a later NearMiss call cannot bank it.
			nearMissScoreTemp = 0;
			levelManagerScript.GameOver();
			if (PlayerPrefs.GetInt("SFXToggle") == 1){
				gameSFXSource.PlayOneShot(crashClip, 0.7f);
			}
			if (PlayerPrefs.GetInt("VibrateToggle") == 1){
				Handheld.Vibrate();}

		}
	}

	/// <summary>
	/// hitZoneNumber 1–3 selects which counter takes the caller's count; any other number changes
	/// no counter but still recomputes the total and can bank.
	/// </summary>
	public void NearMiss(int missPoints, int hitZoneNumber, int colliderCount) {
		if (crashed == false) {
			// Count how many NearMiss triggers are being entered and how many are being exited
			if (hitZoneNumber == 3) {
					colliderCount3 = colliderCount;
			} else if (hitZoneNumber == 2) {
					colliderCount2 = colliderCount;
			}
			if (hitZoneNumber == 1) {
					colliderCount1 = colliderCount;
			}
			colliderTotal = colliderCount1 + colliderCount2 + colliderCount3;
			if (colliderTotal > 0) {
				//add to nearmiss score if entering new nearmiss trigger
				nearMissScoreTemp += Mathf.RoundToInt (colliderTotal * styleMulti * (missPoints * ((Input.GetAxis ("Mouse Y") + 2) * 0.5f)) + 1 * styleMulti);
				particleCombo.emissionRate = nearMissScoreTemp;

				// The particle rate follows the combo plus 20 and is capped at 500 once the combo
				// reaches 500.
				if (nearMissScoreTemp < 500) {
					particleCombo.emissionRate = nearMissScoreTemp + 20;
				} else 
					particleCombo.emissionRate = 500;
			} else if (colliderTotal <= 0) {
				// When the last zone is left, the combo is banked: 10 bonus points are added,
				// shown as +N on a text parented to the camera, and the combo is cleared. Even
				// with no pending combo, this banks 10.
				particleCombo.emissionRate = 0;
				GameObject nearMissTextbox = Instantiate (nearMissTextPrefab) as GameObject;
				nearMissTextbox.transform.parent = mainCam.transform;
				nearMissTextbox.transform.localEulerAngles = new Vector3 (mainCam.transform.rotation.x, mainCam.transform.rotation.y, mainCam.transform.rotation.z);
				nearMissText = nearMissTextbox.GetComponent<TextMesh> ();
				nearMissScoreTemp += 10;
				nearMissText.text = "+" + nearMissScoreTemp;
				nearMissScore += nearMissScoreTemp;
				if (PlayerPrefs.GetInt("SFXToggle") == 1){
					gameSFXSource.PlayOneShot(nearMissCollectClip, 0.05f);}
				nearMissScoreTemp = 0;

			}
		}
	}


	/// <summary>
	/// Each call adds points directly to the near-miss score, shows them, and sends one achievement
	/// completion and four increments through GPGSHelper.
	/// </summary>
	public void CloseCall(int points) {
		if (crashed == false) {
            nearMissScore += points;
		GameObject closeCallTextbox = Instantiate (closeCallTextPrefab) as GameObject;
		closeCallTextbox.transform.parent = mainCam.transform;
		closeCallTextbox.transform.localEulerAngles = new Vector3 (mainCam.transform.rotation.x, mainCam.transform.rotation.y, mainCam.transform.rotation.z);
		closeCallText = closeCallTextbox.GetComponent<TextMesh> ();
		closeCallText.text = "Close Call\n" + points;
		if (PlayerPrefs.GetInt("SFXToggle") == 1){
			gameSFXSource.PlayOneShot(closeCallCollectClip, 0.5f);
		}
		GPGSScript.completeAchievement("ACHIEVEMENT_ID_1");
		GPGSScript.incrementAchievement("ACHIEVEMENT_ID_2",1);
		GPGSScript.incrementAchievement("ACHIEVEMENT_ID_3",1);
		GPGSScript.incrementAchievement("ACHIEVEMENT_ID_4",1);
		GPGSScript.incrementAchievement("ACHIEVEMENT_ID_5",1);
		}
	}

	/// <summary>
	/// Points go both to this run's collectedCur and to the persistent CollectableCount, which is
	/// saved on every hit.
	/// </summary>
	public void CollectableHit(int points) {
		if (crashed == false) {
			collectedCur += points;
			GameObject collectTextbox = Instantiate (collectTextPrefab) as GameObject;
			collectTextbox.transform.parent = mainCam.transform;
			collectTextbox.transform.localEulerAngles = new Vector3 (mainCam.transform.rotation.x, mainCam.transform.rotation.y, mainCam.transform.rotation.z);
			collectText = collectTextbox.GetComponent<TextMesh> ();
			collectText.text = "+" + points;
			if (PlayerPrefs.GetInt ("SFXToggle") == 1) {
				gameSFXSource.PlayOneShot (collectableHitClip, 1f);
			}
			PlayerPrefs.SetInt ("CollectableCount", PlayerPrefs.GetInt ("CollectableCount") + points);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Resets only position, velocity and two effects; rotation, scores, the crashed flag and the
	/// kinematic state are left as they are.
	/// </summary>
	public void SetPlayerStart() {
		playerControlRB.position = startPos;
		playerControlRB.velocity = new Vector3 (0, 0, 0);
		splatLight.enabled = false;
		particleCombo.emissionRate = 0;
	}
}
