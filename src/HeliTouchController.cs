/*
 * Turns joystick axes into direction flags each frame, and button press and release events into
 * climb, descend and turn flags. HelicopterController reads these public flags every frame, and in
 * level 1 each joystick direction is also reported to the tutorial.
 */
using UnityEngine;

public class HeliTouchController : MonoBehaviour {
	public Rigidbody HelicopterModel;

	float moveX, moveY;

	public bool moveup;
	public bool movedown;
	public bool left;
	public bool right;
	public bool forward;
	public bool backward;
	public bool leanleft;
	public bool leanright;
	public GameObject Level1;
	private GameTutorial tutorial;
	void Awake()
	{
		// Level1 must carry a GameTutorial, which is only called while the current level is 1.
		tutorial = Level1.GetComponent<GameTutorial> ();
	}
	// Update is called once per frame
	void Update () {
		moveX = TouchControlsKit.InputManager.GetAxis("Joystick", "Horizontal");
		moveY = TouchControlsKit.InputManager.GetAxis("Joystick", "Vertical");
		ObjectMovement (moveX, moveY);
	}

	void ObjectMovement(float horizontal, float vertical)
	{
		
		// A forward push clears both lean flags, but the horizontal checks run afterwards, so a
		// diagonal such as vertical 0.3, horizontal 0.8 ends with forward and leanright both set.
		if (vertical > 0 && vertical <= 1) {
			if (GameManager.Instance.currentLevel == 1) {
				tutorial.LeanForward ();
			}
			forward = true;
			backward = false;
			leanright = false;
			leanleft = false;
		}
		if (vertical < 0 && vertical >= -1) {
			if (GameManager.Instance.currentLevel == 1) {
				tutorial.LeanBackward ();
			}
			backward = true;
			forward = false;
		}

		// Leaning needs more than half horizontal deflection; inside that band the lean flags keep
		// their last value.
		if (horizontal > 0.5f && horizontal <= 1) {
			if (GameManager.Instance.currentLevel == 1) {
				tutorial.LeanRight ();
			}
			leanright = true;
			leanleft = false;
		}
		if (horizontal < -0.5 && horizontal >= -1) {
			if (GameManager.Instance.currentLevel == 1) {
				tutorial.LeanLeft ();
			}
			leanleft = true;
			leanright = false;
		}
		if(vertical == 0 && horizontal == 0)
		{
			forward = false;
			backward = false;
			leanright = false;
			leanleft = false;
		}
	
	}

    public void UpPressed()
    {
            moveup = true;
            // Constraints are released on the first climb press and are not restored on release.
            HelicopterModel.constraints = RigidbodyConstraints.None;
    }
    public void UpPressedUp()
    {
            moveup = false;
    }
    public void DownPressed()
    {
        movedown = true;
    }
    public void DownPressedUp()
    {
        movedown = false;
    }

    public void RightPressed()
    {
        right = true;
    }


    public void RightPressedUp()
    {
        right = false;
    }


    public void LeftPressed()
    {
        left = true;
    }


    public void LeftPressedUp()
    {
        left = false;
    }
}
