using UnityEngine;

[System.Serializable]
public class WorldManager : MonoBehaviour {
	/* 
	These are the games world tiles
	they are dependent on each other and all 
	game funtionality is based on these tiles.
	*/
	public GameObject[] worlds;
	/// <summary>
	/// rmW and lengths must stay index-aligned with worlds; addNewWorld reads all three with one
	/// index.
	/// </summary>
	public ReleaseMeWorld[] rmW;
	/// <summary>
	/// A new tile is added once the player comes within this many units of the end of the placed
	/// road.
	/// </summary>
	public int range = 100; // the distance that has to be before generate a new world tile
	public float[] lengths; // lengths of all our worlds
	// initialize
	private float nextEntity;
	private GameObject store;

	public int lastIndex;

	public bool worldDeciderEnabled;
	public bool[] worldDecider;
	private bool correctWorldDecider;

	public int nextWorldEnabledAfterEveryXCoins = 100;
	public int WorldsEnabledAtStart = 5;
	public int WorldsPerUnlock = 1;
	public int maxWorlds = 5;
	private int currentlyUnlocked = 0;

	private int lastWorldIndex;

	public void Start(){
		reset();
		checkWorldDecider();
	}

	public void Update () {
		// only add new worlds if the player has actually move, so
		// that only driving generates new levels
		if(Game.instance.isDriving() || Game.instance.isRolling()) {	
			// At most one tile is added per frame, so a fast car catches up over several frames.
			if(Game.instance.Player.transform.position.z > nextEntity - range) 
			{
				addNewWorld();
				// Unlocks rise by at most one per added tile. For example, with 250 coins and 100
				// per unlock, the count climbs to 2 over two additions.
				if (currentlyUnlocked < Game.instance.coinsCollected / nextWorldEnabledAfterEveryXCoins) currentlyUnlocked++;
			}
		}
	}

	[ContextMenu ("Update Testing Array")]
	public void UpdateTestingArray () {
		worldDecider = new bool[worlds.Length];
		// Every flag starts false; at least one past the starter slot must be set true before
		// checkWorldDecider runs.
		lastIndex = worldDecider.Length;
	}	

	// we trust in that the worlds objects have an worldData script attached on them
	// will be finded from the child transforms of our container object
	// should be used if every object changed in the world container
	[ContextMenu ("Update Lengths Array")]
	public void UpdateLengthsArray () {
		lengths = new float[worlds.Length];
		for(int i = 0; i < worlds.Length; i ++)   
			lengths[i] = worlds[i].GetComponent<WorldData>().length;
	}

	// we trust in that the worlds objects have an ReleaseMeWorld script attached on them
	// will be finded from the child transforms of our container object
	// should be used if every object changed in the world container
	[ContextMenu ("Update rmW Array")]
	public void UpdatermWArray () {
		rmW = new ReleaseMeWorld[worlds.Length];
		for(int i = 0; i < worlds.Length; i ++)   
			rmW[i] = worlds[i].GetComponent<ReleaseMeWorld>();
	}

	/**
		we get an new random world and set the position of this object right
		behind the object of our last detected world chunk and then
		we activate the object.
	*/
	public void addNewWorld() {
		int index;
		if(worldDeciderEnabled) {
			// The integer Random.Range excludes its upper bound, and the lower bound 1 keeps the
			// starter tile at index 0 from being picked.
			index = Random.Range(1, worlds.Length);

			while(!worldDecider[index]) index = Random.Range(1, worlds.Length);	
		} else {
			// the range of possible worlds grows with every unlock
			int max = WorldsEnabledAtStart + (WorldsPerUnlock * currentlyUnlocked);

			if(max > worlds.Length) max = worlds.Length;
			// The pick covers the maxWorlds minus 1 unlocked tiles just below max. For example, with
			// max 5 and maxWorlds 5, the index is 1 to 4.
			index = max - maxWorlds + Random.Range(1,maxWorlds);

			// no more double worlds!
			while(max > 2 && index == lastWorldIndex)  index = max - maxWorlds + Random.Range(1,maxWorlds);
			lastWorldIndex = index;
		}

		// set correct position of new world it has to be drived through
		worlds[index].transform.position = new Vector3(0,0,nextEntity);		
		// Objects are restored before the tile becomes active, so it appears already reset.
		rmW[index].Enable();
		worlds[index].SetActive(true);
		// The end of the road advances by this tile's baked length. Tiles of lengths 50 and 80 put
		// the next one at z 130.
		nextEntity += lengths[index];
	}

	/**
	this method always adds our game start world tile, that have to be the
	first tile, for all worlds. 
	*/
	public void addStarterZone()
	{
		// Index 0 is reserved for the starter tile, which random picks never use.
		worlds[0].transform.position = new Vector3(0,0,nextEntity);
		worlds[0].SetActive(true);
		rmW[0].Enable();
		nextEntity += lengths[0];
	}

	/*
		If the game gets finished and the player want to lay another run, we have
		to reset the whole game. We reset the world tiles, so that the player 
		has the feeling he is starting totally new and that the old levels are 
		staying invisible.
	*/
	public void reset( ) {
		// store is recreated on every reset and only replaces its predecessor; no tiles are
		// parented under it.
		if(store != null) Destroy(store);
		// our new apartent "world" container
		store = new GameObject("worldStorage");
		// reset our stored entity that has been detected last
		nextEntity = 0;

		// Locks are reset as well, so each run starts with the base world range again.
		currentlyUnlocked = 0;

		// sets every object inactiv
		for(int i = 0; i < worlds.Length; i++)
			worlds[i].SetActive(false);

		// add first world
		addStarterZone();
	}

	// ensure that our worldDecider is correct initialized. 
	// If a player missed the last-index to set to true, we are stuck in an infinity loop 
	// because we listen to a true value.
	public void checkWorldDecider() {
		// This is checked once at start. If no flag is true, the decider is switched off, so the
		// random loop in addNewWorld cannot wait forever.
		if(worldDeciderEnabled) {
			// Only worlds with a true flag count, from index 1 on: addNewWorld never picks the
			// starter slot at index 0.
			if(!correctWorldDecider) {
				for(int i = 1; i < worldDecider.Length; i++){
					if(worldDecider[i]) {
						correctWorldDecider = true;
						// we just want to pass this check.
						return;
					}
				}
			}
		}
		//if world decider isnt enabled or worldDecider isnt correct we should always show it
		worldDeciderEnabled = false;
	}
}
