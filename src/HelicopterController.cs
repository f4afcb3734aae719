/*
 * Flies a rigidbody helicopter. Each frame it applies lift, yaw torque, forward thrust and tilt
 * from a smoothed stick state, then updates that state from the flags HeliTouchController sets.
 * EngineForce drives both lift and engine pitch. Touching fire explodes and shows game over, the
 * finish trigger saves progress and shows the win dialog, and intermediate triggers hide a
 * character and show a timed notification.
 */
using UnityEngine;
using System.Collections;

public class HelicopterController : MonoBehaviour 
{
	public AudioSource HelicopterSound;
	public Rigidbody HelicopterModel;
	public HeliRotorController MainRotorController;
	public HeliRotorController SubRotorController;
	public GameObject Windialog; 	//* Dialog to congratulate for winning the game
	public GameObject GameOver;	//* gameover dialog
	public GameObject notification; // notification for current status
	public GameObject levelend; // notification for level end
	public GameObject level2; //notification for level 2
	public GameObject level3; //notification for level 3
    public GameObject level4; //notification for level 4
    public GameObject level5; //notification for level 5
    public GameObject level6; //notification for level 6
    public GameObject NextBtn;
	public GameObject Blast; //Blast effect
	public GameObject MainCamera;
	public GameObject[] characters;
	public AudioSource LevelWin;
	public AudioSource BG;
	public AudioSource LevelFail;
	public AudioSource ExplosionSound;
	float _engineForce = 0f;

	public float EngineForce
	{
		get
		{
			return _engineForce;
		}
		set
		{
			// Pitch follows force divided by 40, clamped to 0..1.2; for example, 20 gives 0.5, and
			// any force up to 7 is held at 0.45 instead.
			HelicopterSound.pitch = Mathf.Clamp(value / 40F, 0, 1.2F);

			if (value <= 7) {
				HelicopterSound.pitch = Mathf.Clamp (0.45f, 0, 1.2F);
			}

			_engineForce = value;
		}
	}

	public float TurnForce = 3.0f;
	public float ForwardForce = 10.0f;
	public float ForwardTiltForce = 20.0f;
	public float TurnTiltForce = 30.0f;
	public float EffectiveHeight = 100.0f;

	public float turnTiltForcePercent = 1.5f, turnForcePercent = 1.3f;

	Vector2 hMove = Vector2.zero;
	Vector2 hTilt = Vector2.zero;

	public bool IsOnGround = true;

	float hTurn = 0;

	HeliTouchController touch;
	
	void Start()
	{
		Windialog.SetActive (false);
		notification.SetActive (false);
		levelend.SetActive (false);
		MainCamera.GetComponent<RadarSystem>().enabled = true;
		// waypoint reposition in level 5 and 6
		if (GameManager.Instance.currentLevel == 6 || GameManager.Instance.currentLevel == 5) {
			this.gameObject.transform.localPosition = new Vector3 (244, -2.7f, -1168);
		}
		// Needs an object tagged GC carrying HeliTouchController, whose flags Update reads every
		// frame.
		touch  = GameObject.FindGameObjectWithTag ("GC").GetComponent<HeliTouchController> ();
	}

	// Update is called once per frame
	void Update()
	{
		float MoveForward = 0;
		float MoveLR = 0;

		// The physics steps use hMove from the previous frame, since hMove is only updated at the
		// end of Update.
		LiftProcess();

		// Move process
		MoveProcess();

		// Tilt process
		TiltProcess();

		// Without input, each axis of hMove steps one fixedDeltaTime toward zero per frame; the
		// touch flags below overwrite this step.
		if (hMove.y > 0)
		{
			MoveForward = -Time.fixedDeltaTime;
		}
		else if (hMove.y < 0)
		{
			MoveForward = Time.fixedDeltaTime;
		}

		if (hMove.x > 0)
		{
			MoveLR = -Time.fixedDeltaTime;
		}
		else if (hMove.x < 0)
		{
			MoveLR = Time.fixedDeltaTime;
		}

		// Holding climb adds 0.5 per frame; descend removes 1.7 per frame and floors the force at
		// zero.
		if (touch.moveup) {
			EngineForce += 0.5f;
		}

		if (touch.movedown) {
			EngineForce -= 1.7f;

			if (IsOnGround == false) {
				// While airborne, descending also shifts the transform down by 0.5 units per
				// second.
				this.gameObject.transform.position -= new Vector3 (0, 0.5f * Time.smoothDeltaTime, 0);
			}
			if (EngineForce < 0f) {
				EngineForce = 0;
			}
		}

		if ( touch.left && !IsOnGround )
		{
			// Yaw torque shrinks with speed: with turnForcePercent 1.3 it is 1.3 times mass when
			// hovering and 0.3 times mass at full forward or backward hMove.
			float Force = -(turnForcePercent - Mathf.Abs (hMove.y)) * HelicopterModel.mass;
			HelicopterModel.AddRelativeTorque (0, Force, 0);
		}

		if ( touch.right && !IsOnGround )
		{
			float Force = (turnForcePercent - Mathf.Abs (hMove.y)) * HelicopterModel.mass;
			HelicopterModel.AddRelativeTorque (0, Force, 0);
		}

		if ( touch.forward && !IsOnGround )
		{
			// Flags set the step directly, so when opposing flags are both set the later check
			// wins; at fixedDeltaTime 0.02 it takes 50 frames to reach full deflection.
			MoveForward = Time.fixedDeltaTime;
		}

		if ( touch.backward && !IsOnGround )
		{
			MoveForward = -Time.fixedDeltaTime;
		}
		if ( touch.leanright && !IsOnGround )
		{
			MoveLR = Time.fixedDeltaTime;
		}
		if ( touch.leanleft && !IsOnGround )
		{
			MoveLR = -Time.fixedDeltaTime;
		}

		hMove.y += MoveForward;
		hMove.y = Mathf.Clamp (hMove.y, -1, 1);

		hMove.x += MoveLR;
		hMove.x = Mathf.Clamp (hMove.x, -1, 1);
	}

	void MoveProcess()
	{
		// Target yaw blends from plain hMove.x toward hMove.x times (turnTiltForcePercent minus
		// forward speed) as hMove.y rises to 1; with the defaults, x of 1 gives 3 when hovering
		// and 1.5 at full forward.
		float TargetTurnForce = TurnForce * Mathf.Lerp (hMove.x, hMove.x * (turnTiltForcePercent - Mathf.Abs (hMove.y)), Mathf.Max (0, hMove.y));
		// hTurn eases toward the target at fixedDeltaTime times TurnForce, smoothing changes in
		// yaw torque.
		hTurn = Mathf.Lerp (hTurn, TargetTurnForce, Time.fixedDeltaTime * TurnForce);
		HelicopterModel.AddRelativeTorque (0, hTurn * HelicopterModel.mass, 0);

		// Only positive hMove.y yields thrust; a backward stick gives none here.
		HelicopterModel.AddRelativeForce (Vector3.forward * Mathf.Max (0, hMove.y * ForwardForce * HelicopterModel.mass));
	}

	void LiftProcess()
	{
		// Lift fades linearly with height: at 0 it is full EngineForce times mass, at
		// EffectiveHeight or above it is zero; height 50 with EffectiveHeight 100 gives half.
		float LerpValue = 1 - Mathf.Clamp (HelicopterModel.transform.position.y / EffectiveHeight, 0.0f, 1.0f);
		LerpValue = (Mathf.Lerp (0.0f, EngineForce, LerpValue)) * HelicopterModel.mass;

		HelicopterModel.AddRelativeForce ((Vector3.up * LerpValue));
	}
	void TiltProcess()
	{
		hTilt.x = Mathf.Lerp (hTilt.x, hMove.x * TurnTiltForce, Time.deltaTime);
		hTilt.y = Mathf.Lerp (hTilt.y, hMove.y * ForwardTiltForce, Time.deltaTime);
		// Pitch comes from forward tilt and roll from negated lateral tilt while the current yaw
		// is kept, each eased toward hMove times its tilt force; full forward approaches 20
		// degrees.
		HelicopterModel.transform.localRotation = Quaternion.Euler (hTilt.y, HelicopterModel.transform.localEulerAngles.y, -hTilt.x);
	}
	IEnumerator Pleasewait()
	{
		yield return new WaitForSeconds(2.5f);
	}

	IEnumerator shownotification()
	{
		notification.SetActive (true);
		StartCoroutine(Pleasewait());
		// The notification stays for 2.5 seconds of scaled time before the level-end panel
		// replaces it.
		yield return new WaitForSeconds(2.5f);
		levelend.SetActive (true);
		notification.SetActive(false);
	}

	void UpdateLevel()
	{
		// trackcounter holds the highest unlocked level, default 1; it advances only when the
		// finished level equals it and is below 6, so finishing 3 with counter 3 stores 4, while
		// replaying 2 leaves it.
		int NextLevel = PlayerPrefs.GetInt ("trackcounter", 1);

		if (NextLevel < 6)
		{
			if (GameManager.Instance.currentLevel == NextLevel)
				PlayerPrefs.SetInt ("trackcounter", GameManager.Instance.currentLevel + 1);
		}
		Debug.Log ("Sequence 3");
		ConsoliAds.Instance.ShowAd(3);
	}
	
	/// <summary>
	/// Unity runs this message as a coroutine; the waits come before timeScale is set to 0 because
	/// WaitForSeconds uses scaled time and would otherwise not resume.
	/// </summary>
	IEnumerator OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "Fire") {
			BG.Stop ();
			ExplosionSound.Play ();
			Blast.SetActive (true);
			yield return new WaitForSeconds (1.0f);
			LevelFail.Play ();
			GameManager.Instance.gameoverStatus = true;
			Debug.Log ("Sequence 3");
			ConsoliAds.Instance.ShowAd(3);
			MainCamera.GetComponent<RadarSystem> ().enabled = false;

			// Moves the game-over dialog to local position (0, 0, 6) over 0.5 seconds, and the
			// following wait lets it finish before time freezes.
			iTween.MoveTo(GameOver,iTween.Hash("x",0f,"y",0f,"z",6f,"islocal",true,"easeType",iTween.EaseType.easeOutBounce,"time",0.5f));	
			yield return new WaitForSeconds (0.5f);
			Time.timeScale = 0;
		} 
	}

	void OnCollisionExit()
	{
		// Leaving any contact marks the helicopter airborne, which Update requires before turn and
		// direction flags take effect.
		IsOnGround = false;
	}

	void OnTriggerEnter (Collider col)
	{
		// fire is the end of game
		if ( col.gameObject.tag == "Fire" )
		{
			Time.timeScale = 0;
			Debug.Log ("Fire");
		}
		// collider is a finish point of the level
		else if ( col.gameObject.name == "collider" )
		{
			LevelWin.Play ();
			BG.Stop ();
			GameManager.Instance.gameoverStatus = true;
			Debug.Log ("Level Completed! ");
			// don't show next button in last level
			if (GameManager.Instance.currentLevel == 6) {
				NextBtn.SetActive (false);
			} 
			UpdateLevel ();
			MainCamera.GetComponent<RadarSystem>().enabled = false;
			Windialog.SetActive (true);
			Time.timeScale = 0;

		}
		// colliders for notifications are different as it is game up continuing levels
		// collider for level2
		else if ( col.gameObject.name == "collider2" )
		{
			Debug.Log ("Level 2 Completed! ");
			level2.SetActive (false);
			// Intermediate triggers hide a level prompt and the matching characters entry, so the
			// array needs at least five entries; collider6a and collider6b act the same.
			characters [0].SetActive (false);
			StartCoroutine(shownotification());
		}
		// collider for level3
		else if ( col.gameObject.name == "collider3" )
		{
			Debug.Log ("Level 3 Completed! ");
			level3.SetActive (false);
			characters [1].SetActive (false);
			StartCoroutine(shownotification());
		}
        else if ( col.gameObject.name == "collider4" )
        {
            Debug.Log ("Level 4 Completed! ");
            level4.SetActive (false);
            characters [2].SetActive (false);
            StartCoroutine(shownotification());
        }

        else if ( col.gameObject.name == "collider5" )
        {
            Debug.Log ("Level 5 Completed! ");
            level5.SetActive (false);
            characters [3].SetActive (false);
            StartCoroutine(shownotification());
        }
        else if (col.gameObject.name == "collider6a") {
			Debug.Log ("Level 6 Completed! ");
			level6.SetActive (false);
            characters[4].SetActive(false);
            StartCoroutine (shownotification ());
		}
        else if (col.gameObject.name == "collider6b")
        {
            Debug.Log("Level 6 Completed! ");
            level6.SetActive(false);
            characters[4].SetActive(false);
            StartCoroutine(shownotification());
        }
    }
}
