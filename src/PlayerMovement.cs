using UnityEngine;

/// <summary>
/// The car keeper is responsible for handling the car movements, 
/// its fuel and its crashes, and for giving the player the feeling 
/// of movement.
/// </summary>
[System.Serializable]
public class PlayerMovement : MonoBehaviour {
	// private variables
	private float forwardSpeed; // stores the current forwardSpeed of the car
	private float movementSpeed; // holds the movement speed of the car. 
	private float maxRotationX; // for being used for rotating the car model in max forward rotation direction
	private float maxRotationY; // for being used for rotating the car model in max sideways rotation direction
	private float maxRotationZ; // for being used for rotating the car model in its movement direction
	private bool right = false; // flag which indicates if the player has pressed the "go-right" button
	private bool left = false; // flag which indicates if the player has pressed the "go-left" button
	// for determinate how smooth the turning of the car should be
	public int internRotation = 10; 
	// indicates if we are the first time in the driving process. This is needed 
	// for initializing the game.
	private bool firstDriveUpdate = true; 
	private CarModel CarModelScript; // Reference to the CarModel Script, needed for setting Position and Rotation on Run
	// slow down stuff
	private float slowDownSpeed;
	private float originalEngineSoundPitch;
	public float currentSlowDownEffect;

	public bool jumpModifier;

	private float currentZPosition;

	private Transform model; // part of the car itself, stands for the while car guide
	public float crashForceY; // for adding this force to the car on crashes

	private Transform carCollider; // collider of the car
	private Transform steeringCollider; // Collider of the car which is behaving like a sphere

	private Vector3 startPosition; // the starting position of our car
	private Quaternion startRotation; // the starting rotation of our car

	private Transform GroundTester;

	private RigidbodyConstraints originalConstraints;

	public float distToGround;

	public bool showDebugLines = false;
	private bool GroundtestingEnabled = false;

	// start up 
	/**
		This method is called when the player starts the game. 
		We store the starting state of the car and reset it.
	*/
	public void Start ()
	{
		startPosition = transform.position;
		startRotation = transform.rotation;
		originalConstraints = rigidbody.constraints;
		reset();
	}

	/**
		Is called on every frame update.
		It just moves the vehicle with the help of its physics. 
	*/
	public void Update( )
	{
		// Moving and rolling both advance the car; in any other state the body is left where
		// physics puts it.
		if( Game.instance.isDriving() || Game.instance.isRolling() ) {
			float velocity = forwardSpeed;
			// A jump ramp doubles the forward step only while the car touches a collider tagged
			// "jump".
			if (jumpModifier) velocity *= 2;
			// here we are just moving the vehicle
			// on our current view without moving
			// it's else forward
			rigidbody.MovePosition(new Vector3(rigidbody.position.x,rigidbody.position.y,rigidbody.position.z + velocity *Time.deltaTime));

			if( showDebugLines && GroundTester != null ){ 
				Debug.DrawLine(GroundTester.position, GroundTester.position + -Vector3.up * distToGround, Color.red);
				Debug.DrawLine(GroundTester.position, GroundTester.position + -Vector3.right * 2, Color.blue);
				Debug.DrawLine(GroundTester.position, GroundTester.position + Vector3.right * 2, Color.blue);
			} 
		} 
	}

	/**
		This method is like the update method, it is just using the
		RigidBody physics engine for calculations. We want to update our 
		forward velocity in this method also, because we are using force calculations.
	*/
	public void FixedUpdate(){
		// The same state check as in Update, so steering, fuel and speed updates stop once the car
		// crashes or runs dry.
		if( Game.instance.isDriving() || Game.instance.isRolling() ) {
			// if the player is first entering the fixedUpdate, we
			// have to call the initialization function for the 
			// car
			if (firstDriveUpdate) {
				// Clear the flag before the setup call so the setup runs only once per run, until
				// reset sets the flag again.
				firstDriveUpdate = false;
				startUpDriving();
			}           
			// update our user input on wasd/arrow keys
			storeInput();
			// update our wheels rotation in gameworld
			rotateVehicleToMovement();
			// update our forward velocity
			driveForward();
			// Fuel is used up after driveForward, so reaching zero is only seen as Rolling on the
			// next physics step.
			consumeFuel();
		}
	}

	public void OnCollisionEnter( Collision collisionInfo ){

		// A death collider only counts while the car is moving; after the crash the state is no
		// longer driving, so later hits do nothing.
		if( collisionInfo.collider.CompareTag("DeathCollider") ){
			if (Game.instance.isDriving() || Game.instance.isRolling()) {
				CarModelScript.Crash();
				// Free the constraints before the upward impulse so the crash can tumble the body.
				enablePhysics();
				Game.instance.currentState = PlayState.Crashed;
				rigidbody.AddForce(new Vector3(0,crashForceY,0), ForceMode.Impulse);
			}
		} else if ( collisionInfo.transform.gameObject.layer != 10 && collisionInfo.transform.gameObject.layer != 11 && collisionInfo.transform.gameObject.layer != 14)
			if (Game.instance.isDriving() || Game.instance.isRolling()) {
				// restart particle effect
				CarModelScript.Sparkles.transform.position = collisionInfo.contacts[0].point;
				CarModelScript.Sparkles.Play();
			} 

		// This check is separate from the branches above, so a "jump" collider can also trigger
		// the sparkle branch.
		if (collisionInfo.collider.CompareTag("jump")) {
			jumpModifier = true;
		}
	}

	/// <summary>
	/// Layers 10, 11 and 14 never start sparkles here, so they do not stop them either.
	/// </summary>
	public void OnCollisionExit( Collision collisionInfo ){
		if(collisionInfo.transform.gameObject.layer != 10 && collisionInfo.transform.gameObject.layer != 11 && collisionInfo.transform.gameObject.layer != 14) 
			CarModelScript.Sparkles.Stop();
		if (collisionInfo.collider.CompareTag("jump")) {
			jumpModifier = false;
		}
	}

	public void OnCollisionStay(Collision collisionInfo) {
		// Unlike on enter, a death collider is skipped here so that a crash does not keep
		// re-spawning sparkles.
		if( 
			collisionInfo.transform.gameObject.layer != 10 
			&& collisionInfo.transform.gameObject.layer != 11 
			&& collisionInfo.transform.gameObject.layer != 14
			&& !collisionInfo.collider.CompareTag("DeathCollider")
		) {
			if (Game.instance.isDriving() || Game.instance.isRolling()) {
				// restart particle effect
				CarModelScript.Sparkles.transform.position = collisionInfo.contacts[0].point;
				CarModelScript.Sparkles.Play();
			} 
		}
	}

	/**
		This method is just moving our machine left with a force.
	*/
	public void DriveLeft(){
		// Acceleration mode ignores the mass set from the car model, so steering feels the same
		// for heavy and light cars.
		rigidbody.AddForce(new Vector3(-movementSpeed,0,0), ForceMode.Acceleration );
	}

	/** 
		This method is just moving our machine right with a force.
	*/
	public void DriveRight(){
		rigidbody.AddForce(new Vector3(movementSpeed,0,0),ForceMode.Acceleration );
	}

	/*
		this function drives left and FLAGS the action of going left,
		as long as the car is on the ground and not going right.
	*/
	public void GoLeft() {
		if (Game.instance.isDriving() || Game.instance.isRolling()) {
			// Opposite directions lock each other out, and steering needs ground contact, so there
			// is no air control.
			if (!right && isGrounded()) {
				DriveLeft();
				left = true;
			}
		}
	}

	/*
		this function drives right and FLAGS the action of going right,
		as long as the car is on the ground and not going left.
	*/
	public void GoRight() {
		if (Game.instance.isDriving() || Game.instance.isRolling()) {
			if (!left && isGrounded()) {
				DriveRight();
				right = true;
			}
		}
	}

	/**
		FLAGS the Action that the player is not going right. Needed for letting the
		car stop.
	*/   
	public void NotRight() {
		// The flag is cleared only after input is released; a press in the other direction cannot
		// take over until then.
		if (right) right = false;
	}

	/**
		FLAGS the Action that the player is not going left. Needed for letting the
		car stop.
	*/
	public void NotLeft() {
		if (left) left = false;
	}

	/**
		resets our (all the necessary variables for creating a new game) 
		to the state on start
	*/
	public void reset ( ){
		// Objects that GetCarPropetries moved under this transform are destroyed here so the next
		// run can attach a freshly chosen model.
		if( model != null ) Destroy(model.gameObject);
		if(steeringCollider != null) Destroy (steeringCollider.gameObject);
		if (GroundTester != null) Destroy(GroundTester.gameObject);

		// Gravity stays off until the first drive step, so the car does not fall while in the
		// menus.
		rigidbody.useGravity = false;
		rigidbody.constraints = originalConstraints;
		rigidbody.velocity = Vector3.zero;

		transform.position = startPosition;
		transform.rotation = startRotation;

		currentSlowDownEffect = 1;
		jumpModifier = false;
		right = false;
		left = false;
		// Setting this again makes the next drive step re-run startUpDriving with the model
		// currently selected.
		firstDriveUpdate = true;
		currentZPosition = rigidbody.position.z;
	}

	/// <summary>
	/// This linearly maps val from [istart, istop] to [ostart, ostop] without clamping. For
	/// example, map(5, -10, 10, -30, 30) gives 15. If istart equals istop, it divides by zero.
	/// </summary>
	public static float map(float val, float istart, float istop, float ostart, float ostop) {
		return ostart + (ostop - ostart) * ((val - istart) / (istop - istart));
	}

	/**
		Initializes the car not drivable to driveable. This function
		will be called in our FixedUpdate method one time when the player is starting
		to drive.
	*/
	private void startUpDriving () {
		rigidbody.useGravity = true;
		// The model has to be parented first; GetCarPropetries then finds it as child "model".
		initCarModel();
		GetCarPropetries();
		CarModelScript.StartEngine();
	}

	/**
		Reads the horizontal input axis and turns it into going right or left,
		or into stopping the sideways movement.
	*/
	private void storeInput(){
		float dir = Input.GetAxis ("Horizontal");
		if(dir > 0)
			GoRight();
		else
			NotRight();

		// Both axes are checked every step, so releasing the key clears the flag right away.
		if(dir < 0)
			GoLeft();
		else
			NotLeft();
	}

	/** 
		This function updates the forward speed, and lets the car roll out
		when the fuel is empty
	*/
	private void driveForward() {
		if (Game.instance.isDriving()) {
			// Fuel is compared exactly with zero; this works because consumeFuel clamps negative
			// values to 0.
			if(Game.instance.fuelLevel == 0) Game.instance.currentState = PlayState.Rolling;
		}
		if (Game.instance.isRolling()) {
			// The slowdown factor falls from 1 to 0 at slowDownSpeed per second. For example, 0.5
			// per second gives a two-second roll-out.
			if(currentSlowDownEffect > 0) { currentSlowDownEffect = currentSlowDownEffect - slowDownSpeed * Time.deltaTime;}
			if(currentSlowDownEffect < 0) { currentSlowDownEffect = 0;}
			// Speeds are scaled only while rolling; while driving they keep the model's full
			// values set at startup.
			if(currentSlowDownEffect == 0) { Game.instance.currentState = PlayState.OutOfFuel; CarModelScript.StopEngine(); } else {
				ChangeEngineAudioPitch(); 

				// update our current car forwardSpeed.
				forwardSpeed = CarModelScript.forwardSpeed * currentSlowDownEffect;
				movementSpeed = CarModelScript.movementSpeed * currentSlowDownEffect;
			}
		}
	}

	private void consumeFuel() {
		// Once the level is 0, the clamp keeps it there, so it never goes negative.
		if(Game.instance.fuelLevel != 0) Game.instance.fuelLevel = Game.instance.fuelLevel - Game.instance.fuelConsumption * Time.deltaTime;
		if(Game.instance.fuelLevel < 0) Game.instance.fuelLevel = 0;
	}

	/**
		this function is changing the rotation of the entire vehicle model. We 
		don't have real wheels, so we have to simulate them. We are just rotating 
		our vehicle on z axis and y axis depending on the sideways speed of the vehicle.
	*/
	private void rotateVehicleToMovement()
	{
		Vector3 curRotation = model.rotation.eulerAngles;

		/* Since we are using a _quaternion_ physics engine, _MoveRotation_ does not
		work if the intended rotation passes the 180 degree boundary of 
		_Quaternion.euler_. */

		curRotation.y = map(rigidbody.velocity.x , -internRotation, internRotation, -maxRotationY, maxRotationY );
		curRotation.z = map(rigidbody.velocity.x, -internRotation, internRotation,  -maxRotationZ, maxRotationZ );

		model.rotation = Quaternion.Euler(curRotation);
		// Pitch is read from the body, not the model; the model only gets the visual yaw and roll.
		curRotation = rigidbody.rotation.eulerAngles;
		// Euler x lies in 0 to 360, so values above 180 mean a nose-up tilt. That tilt is limited
		// to maxRotationX, and any nose-down tilt is flattened to 0.
		if(curRotation.x > 180 && curRotation.x < 360 - maxRotationX) curRotation.x = 360 - maxRotationX;
		if(curRotation.x < 180 && curRotation.x > 0) curRotation.x = 0;
		rigidbody.MoveRotation(Quaternion.Euler(curRotation));
	}

	private void ChangeEngineAudioPitch() {
		// Engine pitch follows the roll-out factor and reaches 0 at the moment the engine is
		// stopped.
		CarModelScript.EngineAudio.pitch = currentSlowDownEffect * originalEngineSoundPitch;
	}

	private void enablePhysics() {
		// The model is straightened before the constraints are removed, so the crash starts from
		// an upright pose.
		model.transform.rotation = Quaternion.Euler(Vector3.zero);
		rigidbody.constraints = RigidbodyConstraints.None;
	}

	/**
		For initializing our current selected model we have to do this
		everytime we leave the garage, because there we can use any car.
		So we assing the current selected car model to the gameobject
		of this class.
	*/
	private void initCarModel() {
		Game.instance.CarChooserScript.CurrentCarModel.rotation = Game.instance.CarChooserScript.originalRotation;
		// Parenting under this transform means reset's Destroy of model removes the chosen car
		// instance.
		Game.instance.CarChooserScript.CurrentCarModel.parent = transform;
		Game.instance.CarChooserScript.CurrentCarModel.localPosition = Vector3.zero;
	}

	private void GetCarPropetries() {
		model = transform.FindChild("model");
		CarModelScript = model.GetComponent<CarModel>();
		steeringCollider = model.FindChild("collider");
		// The collider is moved out from under the model so it becomes a direct child of the car.
		steeringCollider.parent = transform;

		// initialize our variables
		forwardSpeed = CarModelScript.forwardSpeed;
		movementSpeed = CarModelScript.movementSpeed;
		maxRotationX = CarModelScript.maxRotationX;
		maxRotationY = CarModelScript.maxRotationY;
		maxRotationZ = CarModelScript.maxRotationZ;

		// Without a ground tester, isGrounded is always false, so the car cannot steer.
		if(CarModelScript.GroundTester != null) {
			GroundTester = CarModelScript.GroundTester;
			GroundTester.parent = transform;
			GroundtestingEnabled = true;
		}  else { GroundtestingEnabled = false; }

		rigidbody.mass = CarModelScript.mass;

		rigidbody.drag = CarModelScript.drag;
		rigidbody.angularDrag = CarModelScript.angularDrag;
		slowDownSpeed = CarModelScript.slowDownSpeed;

		originalEngineSoundPitch = CarModelScript.EngineAudio.pitch;

		// Each run starts with a full tank of the chosen model's capacity.
		Game.instance.fuelLevel = CarModelScript.fuelTank;
		Game.instance.fuelTank = CarModelScript.fuelTank;
		Game.instance.fuelConsumption = CarModelScript.fuelConsumption;
	}

	private bool isGrounded() {
		// The ray is cast straight down from the tester, with length distToGround.
		return GroundtestingEnabled && Physics.Raycast (GroundTester.position,-Vector3.up, distToGround);
	}
}
