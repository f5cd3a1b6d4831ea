/*
 * Builds a procedurally varied level of twenty stacked tunnel sections, each holding randomly
 * placed, scaled and coloured obstacles and two kinds of collectables. SpawnLevel first clears
 * tagged objects from the previous build. It then draws the tunnel type, obstacle style, obstacle
 * prefab and hue, stores the style and prefab in PlayerPrefs, and picks the obstacle count from
 * the stored tunnel count. It runs on Awake and again when PlayerControl reaches a finish trigger,
 * adding a finish-balloons object each time.
 */
using UnityEngine;

public class RingSpawn : MonoBehaviour {

	public GameObject[] tunnelSection;
	public GameObject[] ringObjectArray;
	public GameObject surfaceArea;
	public GameObject collectableA;
	public GameObject collectableB;

	private GameObject[] tunnels;
	private GameObject[] obstacles;
	private GameObject[] collectables;

	public GameObject finishBalloons;

	public int obstacleCount;
	public int collectableACount;
	public int collectableBCount;
	/// <summary>
	/// Index of the section being built; each section sits levelHeight units below the previous
	/// one.
	/// </summary>
	private int levels;
	private int levelHeight;

	private int tunnelType;
	private int objStyle;
	private int objPrefab;

	/// <summary>
	/// The a and b fields are lower and upper bounds passed to Random.Range for obstacle and
	/// collectable position, scale and rotation.
	/// </summary>
	private float procPosX;
	private float procPosXa;
	private float procPosXb;
	private float procPosY;
	private float procPosYa;
	private float procPosYb;
	private float procPosZ;
	private float procPosZa;
	private float procPosZb;
	private float procScaleX;
	private float procScaleXa;
	private float procScaleXb;
	private float procScaleY;
	private float procScaleYa;
	private float procScaleYb;
	private float procScaleZ;
	private float procScaleZa;
	private float procScaleZb;
	private float procRotX;
	private float procRotXa;
	private float procRotXb;
	private float procRotY;
	private float procRotYa;
	private float procRotYb;
	private float procRotZ;
	private float procRotZa;
	private float procRotZb;
	private int procColor;


	/// <summary>
	/// Building in Awake means the level and stored style exist before PlayerControl reads ObjStyle
	/// in its Start.
	/// </summary>
	void Awake(){
		SpawnLevel ();
	}

	public void SpawnLevel() {

		// Destroy takes effect only at the end of the frame. Clearing must still come first,
		// because a later tag search would also find the new pieces, which are tagged Env and
		// CollectableA/B.
		ClearLevel ();

	// Setting varying amount of obstacles per tunnel

		surfaceArea.transform.eulerAngles = new Vector3(0, Random.Range(0,360),0);
		// The integer Random.Range excludes its maximum: tunnelType is 0–7, objStyle 0–1,
		// objPrefab 0–5 and procColor 0–99, so tunnelSection needs at least 8 entries and
		// ringObjectArray at least 6.
		tunnelType = Random.Range(0,8);
		objStyle = Random.Range(0,2);
		objPrefab = Random.Range(0,6);
		procColor = Random.Range(0,100);
		float procColorTunnel = (procColor*0.01f);
		// The obstacle hue is the tunnel hue shifted by 0.2 and wrapped; procColor 90 gives a
		// tunnel hue of 0.9 and an obstacle hue of 1.1 − 1 = 0.1.
		float procColorobs = (procColor*0.01f)+.2f;
		if (procColorobs > 1){
			procColorobs--;
		}

		// PlayerControl reads these in its Start to set its near-miss multiplier.
		PlayerPrefs.SetInt ("ObjStyle", objStyle);
		PlayerPrefs.SetInt ("ObjPrefab", objPrefab);
		PlayerPrefs.Save ();

		// Obstacles per section rise with TunnelsCurrent: 2 up to 2 (a missing key included), 3
		// for 3–6, 4 for 7–11, and 5 from 12.
		if (PlayerPrefs.GetInt("TunnelsCurrent") <= 1) {obstacleCount = 2;}
		if (PlayerPrefs.GetInt("TunnelsCurrent") == 2) {obstacleCount = 2;}
		if (PlayerPrefs.GetInt("TunnelsCurrent") == 3) {obstacleCount = 3;}
		if (PlayerPrefs.GetInt("TunnelsCurrent") == 4) {obstacleCount = 3;}
		if (PlayerPrefs.GetInt("TunnelsCurrent") == 5) {obstacleCount = 3;}
		if (PlayerPrefs.GetInt("TunnelsCurrent") == 6) {obstacleCount = 3;}
		if (PlayerPrefs.GetInt("TunnelsCurrent") == 7) {obstacleCount = 4;}
		if (PlayerPrefs.GetInt("TunnelsCurrent") == 8) {obstacleCount = 4;}
		if (PlayerPrefs.GetInt("TunnelsCurrent") == 9) {obstacleCount = 4;}
		if (PlayerPrefs.GetInt("TunnelsCurrent") == 10) {obstacleCount = 4;}
		if (PlayerPrefs.GetInt("TunnelsCurrent") == 11) {obstacleCount = 4;}
		if (PlayerPrefs.GetInt("TunnelsCurrent") >= 12) {obstacleCount = 5;}
		
		levelHeight = 60;

	// Procedural settings

		if (objStyle == 0){
			procPosXa = -3f;
			procPosXb = 3f;
			procPosYa = -3f;
			procPosYb = 3f;
			procPosZa = 0f;
			procPosZb = 8f;
			procScaleXa = .5f;
			procScaleXb = 1f;
			procScaleYa = .5f;
			procScaleYb = 1f;
			procScaleZa = 2f;
			procScaleZb = 6f;
			procRotXa = 0f;
			procRotXb = 45f;
			procRotYa = 0f;
			procRotYb = 360f;
			procRotZa = 0f;
			procRotZb = 45f;
		}

		if (objStyle == 1){
			procPosXa = -3f;
			procPosXb = 3f;
			procPosYa = -3f;
			procPosYb = 3f;
			procPosZa = 0f;
			procPosZb = 8f;
			procScaleXa = .5f;
			procScaleXb = 3f;
			procScaleYa = .5f;
			procScaleYb = 3f;
			procScaleZa = 2f;
			procScaleZb = 8f;
			procRotXa = 90;
			procRotXb = 90;
			procRotYa = 0;
			procRotYb = 45;
			procRotZa = 0;
			procRotZb = 0;
		}

	// Start of setting tunnel sections

		levels=0;
		
		// Section n sits 60n units below this object, with an integer offset of −7 to 6 on X and
		// Z.
		for (int count = 20; count > 0; count--){
	
		// Create levels per tunnel section
			GameObject tunnelLevels = Instantiate (tunnelSection [tunnelType]) as GameObject;
		// Set tunnel section position
			tunnelLevels.transform.position = new Vector3 (
				transform.position.x + Random.Range(-7, 7),
				transform.position.y - levelHeight * levels,
				transform.position.z + Random.Range(-7, 7));
			tunnelLevels.transform.eulerAngles = new Vector3 (-90f, Random.Range(0,360), 0f);
			tunnelLevels.transform.localScale = new Vector3(7f,7f,7f);
			tunnelLevels.name = tunnelSection[tunnelType].name;
			// The tunnel hue jitters by ±0.05 around procColorTunnel, at saturation 0.5 and value
			// 1.
			tunnelLevels.GetComponent<Renderer>().material.SetColor("_Color",Color.HSVToRGB(procColorTunnel+Random.Range(-0.05f,0.05f),0.5f,1f));

		// Create obstacles per level
			for (int environments = obstacleCount; environments > 0; environments--){
				// Parenting to the section puts localPosition in its scaled space (scale 7), while
				// eulerAngles below is set in world space.
				GameObject ringObject = Instantiate (ringObjectArray[objPrefab]) as GameObject;
				ringObject.transform.parent = tunnelLevels.transform;
				ringObject.transform.localPosition = new Vector3(Random.Range(procPosXa,procPosXb),Random.Range(procPosYa,procPosYb),Random.Range(procPosZa,procPosZb));
				ringObject.transform.eulerAngles = new Vector3 (Random.Range(procRotXa,procRotXb),Random.Range(procRotYa,procRotYb),Random.Range(procRotZa,procRotZb));

				// Prefab 4 gets a uniform scale of 0.5–2.5; the others take per-axis ranges from
				// the style.
				if (objPrefab == 4) {
					procScaleX = Random.Range(.5f,2.5f);
					ringObject.transform.localScale = new Vector3(procScaleX, procScaleX, procScaleX);
				}else {
					ringObject.transform.localScale = new Vector3(Random.Range(procScaleXa,procScaleXb),Random.Range(procScaleYa,procScaleYb),Random.Range(procScaleZa,procScaleZb));
				}

				// ClearLevel finds obstacles by this tag, and CollectableSpawnCheck destroys
				// objects that touch it.
				ringObject.tag = "Env";
				ringObject.name = ringObjectArray[objPrefab].name;
				
				ringObject.GetComponent<Renderer>().material.SetColor("_Color",Color.HSVToRGB(procColorobs+Random.Range(-0.05f,0.05f),0.7f,0.7f));

			// Toggle SFX for each environment
				if (PlayerPrefs.GetInt("SFXToggle") == 0) {
				ringObject.GetComponent<AudioSource>().mute = true;
				} else if (PlayerPrefs.GetInt("SFXToggle") == 1){
				ringObject.GetComponent<AudioSource>().mute = false;
				}

			}

		// Creates collectables 

			for (int collect = collectableACount; collect > 0; collect--){
				// Collectables reuse the obstacle position bounds but keep unit scale and zero
				// world rotation; the inspector counts apply to every section.
				GameObject collectObject = Instantiate (collectableA) as GameObject;
				collectObject.transform.parent = tunnelLevels.transform;
				collectObject.transform.localPosition = new Vector3(Random.Range(procPosXa,procPosXb),Random.Range(procPosYa,procPosYb),Random.Range(procPosZa,procPosZb));
				collectObject.transform.eulerAngles = new Vector3 (0f,0f,0f);
				procScaleX = 1f;
				collectObject.transform.localScale = new Vector3(procScaleX, procScaleX, procScaleX);
				collectObject.tag = "CollectableA";
				collectObject.name = collectableA.name;
			}
			for (int colectB = collectableBCount; colectB > 0; colectB--){
				GameObject collectObject = Instantiate (collectableB) as GameObject;
				collectObject.transform.parent = tunnelLevels.transform;
				collectObject.transform.localPosition = new Vector3(Random.Range(procPosXa,procPosXb),Random.Range(procPosYa,procPosYb),Random.Range(procPosZa,procPosZb));
				collectObject.transform.eulerAngles = new Vector3 (0f,0f,0f);
				procScaleX = 1f;
				collectObject.transform.localScale = new Vector3(procScaleX, procScaleX, procScaleX);
				collectObject.tag = "CollectableB";
				collectObject.name = collectableB.name;
			}


			levels++;

		}

		// Create Balloons at end
		GameObject balloons = Instantiate (finishBalloons) as GameObject;
		// The balloons always go to the world origin, wherever the sections were built.
		balloons.transform.position = new Vector3(0,0,0);
	}

	/// <summary>
	/// Only objects carrying one of these four tags are removed; anything else spawned by
	/// SpawnLevel stays unless its prefab has such a tag.
	/// </summary>
	public void ClearLevel() {
		tunnels = GameObject.FindGameObjectsWithTag("Tunnel");
		foreach (GameObject tunnel in tunnels){
			Destroy(tunnel);
		}
		obstacles = GameObject.FindGameObjectsWithTag ("Env");
		foreach (GameObject obstacle in obstacles){
			Destroy(obstacle);
		}
		collectables = GameObject.FindGameObjectsWithTag ("CollectableA");
		foreach (GameObject collect in collectables){
			Destroy(collect);
		}
		collectables = GameObject.FindGameObjectsWithTag ("CollectableB");
		foreach (GameObject collect in collectables){
			Destroy(collect);
		}
	}
}
