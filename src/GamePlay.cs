/*
 * Moves the player's walker through the TargetPosition stops in legs, spawns an enemy wave at the
 * end of each leg, and starts the next leg only once all eight enemy objects are inactive. Each of
 * the four enemy slots has two alternative objects, EnemyN and EnemyXN, and a coin flip picks one
 * of them on every spawn. Update polls the walker and enemy state every frame.
 * numberTargetPosition is the shared leg state: NextMove sets it and every Spawn method resets it.
 * Once every stop has been used and the last wave is gone, the win screen is shown.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour {

	/// <summary>
	/// Set in Start to the running instance, so other scripts can reach it through GamePlay.Game;
	/// it is null before then.
	/// </summary>
	public static GamePlay Game;

	/// <summary>
	/// Stops in visiting order across every leg. The win is shown once nextTarget reaches this
	/// array's length, so the Move entries together decide how the stops are split into legs.
	/// </summary>
	public Transform[] TargetPosition;
	/// <summary>
	/// Index of the next stop to walk to; nextTarget-1 is the stop assigned most recently.
	/// </summary>
	int nextTarget = 0;
	/// <summary>
	/// Leg state. Above 1 means more stops remain in the leg. 1 means the walker is on its way to
	/// the leg's last stop. -1 means waiting for every enemy to be inactive. 0 is set after the win
	/// so that no branch of Update acts again.
	/// </summary>
	int numberTargetPosition;

	public FPSRigidBodyWalker ControlWalkerPlayer;

	public Transform PlayerStart;

	public GameObject Enemy1;
	public GameObject EnemyX1;
	public GameObject Enemy2;
	public GameObject EnemyX2;
	public GameObject Enemy3;
	public GameObject EnemyX3;
	public GameObject Enemy4;
	public GameObject EnemyX4;

	public Transform TargetPlayer;
	/// <summary>
	/// Hit points given to an enemy on every spawn, respawns included.
	/// </summary>
	public int HitPoint = 100;
	 
	/// <summary>
	/// Move[i] is the number of stops in leg i; Update reads it before NextMove increments
	/// MoveNumber.
	/// </summary>
	public int[] Move;
	/// <summary>
	/// Count of legs started. After NextMove, WaveLevel[MoveNumber-1] is the current leg's wave, so
	/// WaveLevel needs one entry per leg.
	/// </summary>
	public int MoveNumber = 0;

	public Wave[] WaveLevel;
	[System.Serializable]
	public class Wave{
		public int Enemy1;
		public int Enemy2;
		public int Enemy3;
		public int Enemy4;
	}

	/// <summary>
	/// When set, Update sends the walker back to the stop assigned last, or to PlayerStart before
	/// any leg, and then clears the flag; if the walker already stands exactly there, the flag
	/// stays set.
	/// </summary>
	public bool checkForce = false;

	[System.Serializable]
	public class EnemyAI{
		public Transform PosEnemy;
		public Transform[] ListPosMoveEnemy;
		public AutoWayPoint WayPoint;
		public bool hoisinh;
		public int NumberBOMB = 11;
	}
	public EnemyAI[] ENEMY;

	/// <summary>
	/// Static copy of Number_Enemy, refreshed each time this component is enabled.
	/// </summary>
	public static int NUMBER_ENEMY = 0;
	public int Number_Enemy = 0;
	/// <summary>
	/// For each slot, a coin flip switches off one object of the pair; Random.Range(0,2) returns 0
	/// or 1, so each side has an even chance. If the object switched off has an AI, that AI is
	/// destroyed and its hoisinh flag is cleared, so Update does not treat the object as waiting to
	/// respawn.
	/// </summary>
	public void OnEnable()
	{
		NUMBER_ENEMY = Number_Enemy;
		if(Random.Range(0,2) < 1)
		{
			EnemyX1.SetActive(false);
			if(EnemyX1.GetComponent<AI>())
			{
				EnemyX1.GetComponent<CharacterDamage>().hoisinh = false;
				Destroy(EnemyX1.GetComponent<AI>());
			}
		}
		else
		{
			Enemy1.SetActive(false);
			if(Enemy1.GetComponent<AI>())
			{
				Enemy1.GetComponent<CharacterDamage>().hoisinh = false;
				Destroy(Enemy1.GetComponent<AI>());
			}
		}

		if(Random.Range(0,2) < 1)
		{
			EnemyX2.SetActive(false);
			if(EnemyX2.GetComponent<AI>())
			{
				EnemyX2.GetComponent<CharacterDamage>().hoisinh = false;
				Destroy(EnemyX2.GetComponent<AI>());
			}
		}
		else
		{
			Enemy2.SetActive(false);
			if(Enemy2.GetComponent<AI>())
			{
				Enemy2.GetComponent<CharacterDamage>().hoisinh = false;
				Destroy(Enemy2.GetComponent<AI>());
			}
		}

		if(Random.Range(0,2) < 1)
		{
			EnemyX3.SetActive(false);
			if(EnemyX3.GetComponent<AI>())
			{
				EnemyX3.GetComponent<CharacterDamage>().hoisinh = false;
				Destroy(EnemyX3.GetComponent<AI>());
			}
		}
		else
		{
			Enemy3.SetActive(false);
			if(Enemy3.GetComponent<AI>())
			{
				Enemy3.GetComponent<CharacterDamage>().hoisinh = false;
				Destroy(Enemy3.GetComponent<AI>());
			}
		}

		if(Random.Range(0,2) < 1)
		{
			EnemyX4.SetActive(false);
			if(EnemyX4.GetComponent<AI>())
			{
				EnemyX4.GetComponent<CharacterDamage>().hoisinh = false;
				Destroy(EnemyX4.GetComponent<AI>());
			}
		}
		else
		{
			Enemy4.SetActive(false);
			if(Enemy4.GetComponent<AI>())
			{
				Enemy4.GetComponent<CharacterDamage>().hoisinh = false;
				Destroy(Enemy4.GetComponent<AI>());
			}
		}
	}
	/// <summary>
	/// Runs after OnEnable. The value -1 lets Update start the first leg as soon as all eight enemy
	/// objects are inactive.
	/// </summary>
	void Start()
	{
		numberTargetPosition = -1;

		Game = this;
	}
	void Update()
	{
		// An inactive enemy whose hoisinh is still set is respawned once. The flag is cleared
		// first so the next frame does not spawn it again, and the slot's index from the current
		// wave is passed with firstSpawn false.
		if(!Enemy1.activeInHierarchy && Enemy1.GetComponent<CharacterDamage>().hoisinh){
			Enemy1.GetComponent<CharacterDamage>().hoisinh = false;
			SpawnEnemy1(WaveLevel[MoveNumber-1].Enemy1,false);
		}
		if(!Enemy2.activeInHierarchy && Enemy2.GetComponent<CharacterDamage>().hoisinh){
			Enemy2.GetComponent<CharacterDamage>().hoisinh = false;
			SpawnEnemy2(WaveLevel[MoveNumber-1].Enemy2,false);
		}

		// The X objects respawn through the same Spawn methods as their pair, so a respawn of
		// EnemyX1 may come back as Enemy1, and any respawn also puts numberTargetPosition back to
		// -1.
		if(!EnemyX1.activeInHierarchy && EnemyX1.GetComponent<CharacterDamage>().hoisinh){
			EnemyX1.GetComponent<CharacterDamage>().hoisinh = false;
			SpawnEnemy1(WaveLevel[MoveNumber-1].Enemy1,false);
		}
		if(!EnemyX2.activeInHierarchy && EnemyX2.GetComponent<CharacterDamage>().hoisinh){
			EnemyX2.GetComponent<CharacterDamage>().hoisinh = false;
			SpawnEnemy2(WaveLevel[MoveNumber-1].Enemy2,false);
		}
		
		if(!Enemy3.activeInHierarchy && Enemy3.GetComponent<CharacterDamage>().hoisinh){
			Enemy3.GetComponent<CharacterDamage>().hoisinh = false;
			SpawnEnemy3(WaveLevel[MoveNumber-1].Enemy3,false);
		}
		if(!Enemy4.activeInHierarchy && Enemy4.GetComponent<CharacterDamage>().hoisinh){
			Enemy4.GetComponent<CharacterDamage>().hoisinh = false;
			SpawnEnemy4(WaveLevel[MoveNumber-1].Enemy4,false);
		}

		if(!EnemyX3.activeInHierarchy && EnemyX3.GetComponent<CharacterDamage>().hoisinh){
			EnemyX3.GetComponent<CharacterDamage>().hoisinh = false;
			SpawnEnemy3(WaveLevel[MoveNumber-1].Enemy3,false);
		}
		if(!EnemyX4.activeInHierarchy && EnemyX4.GetComponent<CharacterDamage>().hoisinh){
			EnemyX4.GetComponent<CharacterDamage>().hoisinh = false;
			SpawnEnemy4(WaveLevel[MoveNumber-1].Enemy4,false);
		}

		if(checkForce){
			if(MoveNumber == 0)
			{
				// Positions are compared exactly, so any small offset from the target counts as
				// not there.
				if(ControlWalkerPlayer.myTransform.position != PlayerStart.position)
				{
					ControlWalkerPlayer.IsMoving = true;
					ControlWalkerPlayer._targetTransform = PlayerStart;
					checkForce = false;
				}
			}
			else if(ControlWalkerPlayer.myTransform.position != TargetPosition[nextTarget-1].position)
			{
				ControlWalkerPlayer.IsMoving = true;
				ControlWalkerPlayer._targetTransform = TargetPosition[nextTarget-1];
				checkForce = false;
			}
		}

		// A new leg starts only when every object is inactive and numberTargetPosition is -1,
		// which it is after Start or once a wave has spawned.
		if(!Enemy1.activeInHierarchy && !Enemy2.activeInHierarchy && !Enemy3.activeInHierarchy && !Enemy4.activeInHierarchy &&
			!EnemyX1.activeInHierarchy && !EnemyX2.activeInHierarchy && !EnemyX3.activeInHierarchy && !EnemyX4.activeInHierarchy
			 && numberTargetPosition == -1)
		{
			// Example: with Move = {2, 1} and three stops, the first leg walks stops 0 and 1 and
			// then spawns WaveLevel[0]. The second leg walks stop 2 and spawns WaveLevel[1]. After
			// that nextTarget is 3, equal to the length, so the win is shown.
			if(nextTarget < TargetPosition.Length)
			{
				NextMove(Move[MoveNumber]);
			}
			else
			{
				// 0 no longer matches the -1 check above or either branch below, so ShowWIN is
				// called a single time.
				numberTargetPosition = 0;
				GUIInGame.GUIGame.ShowWIN ();
			}
		}
		// The walker has arrived and more stops remain in the leg, so the count goes down and the
		// walker is sent to the next stop.
		if(numberTargetPosition > 1 && ControlWalkerPlayer.IsMoving == false)
		{
			numberTargetPosition -= 1;
			ControlWalkerPlayer.IsMoving = true;
			ControlWalkerPlayer._targetTransform = TargetPosition[nextTarget];
			nextTarget += 1;
		}
		else if(numberTargetPosition == 1 && ControlWalkerPlayer.IsMoving == false)
		{
			// When the walker stops at the leg's last stop, each slot whose wave index is 0 or
			// above is spawned with firstSpawn true. Each spawn sets numberTargetPosition to -1,
			// which ends this branch and makes the next leg wait for the new enemies to be gone.
			if(WaveLevel[MoveNumber-1].Enemy1 > -1)
			{
				SpawnEnemy1(WaveLevel[MoveNumber-1].Enemy1,true);
			}
			if(WaveLevel[MoveNumber-1].Enemy2 > -1)
			{
				SpawnEnemy2(WaveLevel[MoveNumber-1].Enemy2,true);
			}
			if(WaveLevel[MoveNumber-1].Enemy3 > -1)
			{
				SpawnEnemy3(WaveLevel[MoveNumber-1].Enemy3,true);
			}
			if(WaveLevel[MoveNumber-1].Enemy4 > -1)
			{
				SpawnEnemy4(WaveLevel[MoveNumber-1].Enemy4,true);
			}
		}
	}

	/// <summary>
	/// This spawns slot 1 at the ENEMY[e1] layout by adding a new AI component. The object is
	/// activated last, after its AI and damage fields are set. firstSpawn is true only for the
	/// first spawn of a wave. Respawns keep the respawn flag that Update already cleared, so each
	/// enemy respawns at most once per wave unless the flag is set again elsewhere.
	/// </summary>
	public void SpawnEnemy1(int e1,bool firstSpawn){
		// This coin flip is separate from the one in OnEnable, so the object used here can differ
		// from the one left enabled there.
		if(Random.Range(0,2) < 1)
		{
			Enemy1.transform.position = ENEMY[e1].PosEnemy.position;
			AI script = Enemy1.AddComponent<AI>();
			script.firstWayPoint = ENEMY[e1].WayPoint;
			script.firstWayPos = ENEMY[e1].WayPoint.transform.position;
			Enemy1.GetComponent<CharacterDamage>().hitPoints = HitPoint;
			// NumberEnemy records the slot number, 1 in this method.
			Enemy1.GetComponent<CharacterDamage>().NumberEnemy = 1;
			script.targetPosition = TargetPlayer;
			script.ListPositionMove = ENEMY[e1].ListPosMoveEnemy;
			script.NumberBoom = ENEMY[e1].NumberBOMB;
			if(firstSpawn)
			{
				Enemy1.GetComponent<CharacterDamage>().hoisinh = ENEMY[e1].hoisinh;
			}
			Enemy1.SetActive(true);
		}
		else
		{
			EnemyX1.transform.position = ENEMY[e1].PosEnemy.position;
			AI scriptX = EnemyX1.AddComponent<AI>();
			scriptX.firstWayPoint = ENEMY[e1].WayPoint;
			scriptX.firstWayPos = ENEMY[e1].WayPoint.transform.position;
			EnemyX1.GetComponent<CharacterDamage>().hitPoints = HitPoint;
			EnemyX1.GetComponent<CharacterDamage>().NumberEnemy = 1;
			scriptX.targetPosition = TargetPlayer;
			scriptX.ListPositionMove = ENEMY[e1].ListPosMoveEnemy;
			scriptX.NumberBoom = ENEMY[e1].NumberBOMB;
			if(firstSpawn)
			{
				EnemyX1.GetComponent<CharacterDamage>().hoisinh = ENEMY[e1].hoisinh;
			}
			EnemyX1.SetActive(true);
		}
		// Every call, including a respawn from Update, puts the leg state back to -1.
		numberTargetPosition = -1;
	}

	/// <summary>
	/// Same steps as SpawnEnemy1 for slot 2: a coin flip picks Enemy2 or EnemyX2, the ENEMY[e2]
	/// layout goes to a new AI, and NumberEnemy is set to 2.
	/// </summary>
	public void SpawnEnemy2(int e2,bool firstSpawn){
		if(Random.Range(0,2) < 1)
		{
			Enemy2.transform.position = ENEMY[e2].PosEnemy.position;
			AI script = Enemy2.AddComponent<AI>();
			script.firstWayPos = ENEMY[e2].WayPoint.transform.position;
			script.firstWayPoint = ENEMY[e2].WayPoint;
			Enemy2.GetComponent<CharacterDamage>().hitPoints = HitPoint;
			Enemy2.GetComponent<CharacterDamage>().NumberEnemy = 2;
			script.targetPosition = TargetPlayer;
			script.ListPositionMove = ENEMY[e2].ListPosMoveEnemy;
			script.NumberBoom = ENEMY[e2].NumberBOMB;
			if(firstSpawn)
			{
				Enemy2.GetComponent<CharacterDamage>().hoisinh = ENEMY[e2].hoisinh;
			}
			Enemy2.SetActive(true);
		}
		else
		{
			EnemyX2.transform.position = ENEMY[e2].PosEnemy.position;
			AI scriptX = EnemyX2.AddComponent<AI>();
			scriptX.firstWayPos = ENEMY[e2].WayPoint.transform.position;
			scriptX.firstWayPoint = ENEMY[e2].WayPoint;
			EnemyX2.GetComponent<CharacterDamage>().hitPoints = HitPoint;
			EnemyX2.GetComponent<CharacterDamage>().NumberEnemy = 2;
			scriptX.targetPosition = TargetPlayer;
			scriptX.ListPositionMove = ENEMY[e2].ListPosMoveEnemy;
			scriptX.NumberBoom = ENEMY[e2].NumberBOMB;
			if(firstSpawn)
			{
				EnemyX2.GetComponent<CharacterDamage>().hoisinh = ENEMY[e2].hoisinh;
			}
			EnemyX2.SetActive(true);
		}
		numberTargetPosition = -1;
	}
	/// <summary>
	/// Same steps for slot 3, using Enemy3 or EnemyX3 and NumberEnemy 3.
	/// </summary>
	public void SpawnEnemy3(int e3,bool firstSpawn){
		if(Random.Range(0,2) < 1)
		{
			Enemy3.transform.position = ENEMY[e3].PosEnemy.position;
			AI script = Enemy3.AddComponent<AI>();
			script.firstWayPos = ENEMY[e3].WayPoint.transform.position;
			script.firstWayPoint = ENEMY[e3].WayPoint;
			Enemy3.GetComponent<CharacterDamage>().hitPoints = HitPoint;
			Enemy3.GetComponent<CharacterDamage>().NumberEnemy = 3;
			script.targetPosition = TargetPlayer;
			script.ListPositionMove = ENEMY[e3].ListPosMoveEnemy;
			script.NumberBoom = ENEMY[e3].NumberBOMB;
			if(firstSpawn)
			{
				Enemy3.GetComponent<CharacterDamage>().hoisinh = ENEMY[e3].hoisinh;
			}
			Enemy3.SetActive(true);
		}
		else
		{
			EnemyX3.transform.position = ENEMY[e3].PosEnemy.position;
			AI scriptX = EnemyX3.AddComponent<AI>();
			scriptX.firstWayPos = ENEMY[e3].WayPoint.transform.position;
			scriptX.firstWayPoint = ENEMY[e3].WayPoint;
			EnemyX3.GetComponent<CharacterDamage>().hitPoints = HitPoint;
			EnemyX3.GetComponent<CharacterDamage>().NumberEnemy = 3;
			scriptX.targetPosition = TargetPlayer;
			scriptX.ListPositionMove = ENEMY[e3].ListPosMoveEnemy;
			scriptX.NumberBoom = ENEMY[e3].NumberBOMB;
			if(firstSpawn)
			{
				EnemyX3.GetComponent<CharacterDamage>().hoisinh = ENEMY[e3].hoisinh;
			}
			EnemyX3.SetActive(true);
		}
		numberTargetPosition = -1;
	}

	/// <summary>
	/// Same steps for slot 4, except that the new AI's curWayPoint is also set to the layout's
	/// waypoint.
	/// </summary>
	public void SpawnEnemy4(int e4,bool firstSpawn){
		if(Random.Range(0,2) < 1)
		{
			Enemy4.transform.position = ENEMY[e4].PosEnemy.position;
			AI script = Enemy4.AddComponent<AI>();
			script.firstWayPos = ENEMY[e4].WayPoint.transform.position;
			script.curWayPoint = ENEMY[e4].WayPoint;
			script.firstWayPoint = ENEMY[e4].WayPoint;
			Enemy4.GetComponent<CharacterDamage>().hitPoints = HitPoint;
			Enemy4.GetComponent<CharacterDamage>().NumberEnemy = 4;
			script.targetPosition = TargetPlayer;
			script.ListPositionMove = ENEMY[e4].ListPosMoveEnemy;
			script.NumberBoom = ENEMY[e4].NumberBOMB;
			if(firstSpawn)
			{
				Enemy4.GetComponent<CharacterDamage>().hoisinh = ENEMY[e4].hoisinh;
			}
			Enemy4.SetActive(true);
		}
		else
		{
			EnemyX4.transform.position = ENEMY[e4].PosEnemy.position;
			AI scriptX = EnemyX4.AddComponent<AI>();
			scriptX.firstWayPos = ENEMY[e4].WayPoint.transform.position;
			scriptX.curWayPoint = ENEMY[e4].WayPoint;
			scriptX.firstWayPoint = ENEMY[e4].WayPoint;
			EnemyX4.GetComponent<CharacterDamage>().hitPoints = HitPoint;
			EnemyX4.GetComponent<CharacterDamage>().NumberEnemy = 4;
			scriptX.targetPosition = TargetPlayer;
			scriptX.ListPositionMove = ENEMY[e4].ListPosMoveEnemy;
			scriptX.NumberBoom = ENEMY[e4].NumberBOMB;
			if(firstSpawn)
			{
				EnemyX4.GetComponent<CharacterDamage>().hoisinh = ENEMY[e4].hoisinh;
			}
			EnemyX4.SetActive(true);
		}
		numberTargetPosition = -1;
	}

	/// <summary>
	/// This starts a leg that walks through numberStops stops. It moves immediately to the first
	/// stop and advances the wave index.
	/// </summary>
	public void NextMove(int numberStops)
	{
		// numberStops includes the first stop: with 1, the walker goes to a single stop and the
		// wave spawns when it arrives there.
		numberTargetPosition = numberStops;
		ControlWalkerPlayer.IsMoving = true;
		ControlWalkerPlayer._targetTransform = TargetPosition[nextTarget];
		nextTarget += 1;
		// The caller has already read Move[MoveNumber], so after this increment Update reads this
		// leg's wave from WaveLevel[MoveNumber-1].
		MoveNumber = MoveNumber + 1;
	}
}
