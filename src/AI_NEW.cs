using UnityEngine;
using System.Collections;

/// <summary>
/// Unity adds a CharacterController when this component is attached, so the GetComponent call in
/// OnEnable has something to find.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class AI_NEW : MonoBehaviour {
	
	// this AI targets a player object
	[HideInInspector] public GameObject playerObj;

	// movement
	private CharacterController controller;

	public Transform objectWithAnims;
	
	[HideInInspector] public Transform target;
	private float lastSearchTime;
	private float targetDistance;		
	private bool pursueTarget;			
	[HideInInspector] public Vector3 lastVisiblePlayerPosition;
	
	// private things
	private Transform myTransform;
	
	//-------------------------------
	// Wandering using waypoints
	
	public bool patrolOnce;
	
	// if the AI is allowed to walk around
	// this is the waypoint the AI is moving towards
	public AutoWayPoint curWayPoint;
	// this is the first waypoint for the AI
	public AutoWayPoint firstWayPoint;
	
	// if the AI is searching backwards
	bool countBackwards;
	/// <summary>
	/// Only set in the inspector; nothing in this class reads it.
	/// </summary>
	public int indexPos;
	
	/// <summary>
	/// Chance from 0 to 1 that this enemy survives being enabled; at 1 it always stays, at 0.25
	/// about three in four are destroyed.
	/// </summary>
	public float randomSpawnChance = 1.0f;
	
	// this is the speed at which the AI runs
	public float runSpeed = 6.0f;
	// this is the speed at which the AI walks
	public float walkSpeed = 1.0f;
	// this is the speed at which the AI plays its walking animation - this is used to combat the AI's feet sliding when they are walking, a smaller number will slow down the walk animation
	public float walkAnimSpeed = 1.0f;
	
	/// <summary>
	/// Current movement speed used by MoveTowards; Patrol sets it to walkSpeed or runSpeed every
	/// step.
	/// </summary>
	private float speedAmt = 1.0f;
	
	public float pushPower = 5.0f;
	// this is the speed at which the AI rotates towards the point it is moving to
	public float rotationSpeed = 5.0f;
	
	public bool targetPlayer = true;
	// this is the distance from the waypoint that the AI will start looking for the next waypoint
	//e.g. if this is a small number the AI will reach a waypoint then walk to its position before looking towards the next waypoint, if its high the AI will starting seeking the next waypoint whilst waling to the current waypoint (cutting corners)
	float pickNextWaypointDistance = 2.0f;
	//turn the patrolling on and off
	public bool doPatrol = true;
	//use to switch between running and walking on patrolling, made so people with large un-editable walk anims can just run through their patrol points and look like they're searching for the player.
	public bool walkOnPatrol = true;
	
	//animations
	
	void OnEnable () {
		myTransform = transform;
		
		// Mathf.Clamp01 returns the clamped value and it is discarded here, so randomSpawnChance
		// keeps whatever the inspector holds.
		Mathf.Clamp01(randomSpawnChance);
		
		// Random.value lies in [0,1], so a chance of 1 or more never destroys and a chance of 0 or
		// less destroys almost every time.
		if (UnityEngine.Random.value > randomSpawnChance){
			Destroy(myTransform.gameObject);
			// Return straight away so no animation setup or patrol coroutine runs on an object
			// that is being destroyed.
			return;
		}
		
		// With no separate animated child, the animation component is taken from this object
		// itself.
		if (objectWithAnims == null) {
			objectWithAnims = transform;
		}
		
		// Requires an Animation with a clip named "walk" on objectWithAnims, otherwise the indexer
		// lookup fails before patrol starts.
		objectWithAnims.animation.wrapMode = WrapMode.Loop;
		//set up a walk layer-  give it a lower priority than your attack layer
		objectWithAnims.animation["walk"].layer = -1;
		objectWithAnims.animation["walk"].speed = walkAnimSpeed;
		
		// Stop everything first; SetSpeed cross-fades "walk" back in once movement begins.
		objectWithAnims.animation.Stop();
		
		controller = GetComponent<CharacterController>();
		
		
		// if we don't have a target set, use the player - so we don't NPE
		if (target == null && playerObj && targetPlayer) {
			target = playerObj.transform;
		}	
		// Patrol begins from firstWayPoint; if that is unset, Patrol finds no waypoint and ends at
		// once.
		if (doPatrol) {
			// if there are a waypoints
			curWayPoint = firstWayPoint;
			StartCoroutine(Patrol());
		}
		if (!targetPlayer) {
			//raise enemy out of default layer to layer 9 - so if targetPlayer is set to false the enemy won't target the forcefield
			myTransform.gameObject.layer = 9;
		}
	}
	
	//-------------------------------
	// Wandering using waypoints
	IEnumerator Patrol()
	{
		

		// With no current waypoint the loop never starts and the coroutine ends.
		if (curWayPoint)
		while (true) {
				///check to see if this is last waypoint and it's snot search once
				Vector3 waypointPosition = curWayPoint.transform.position;
				// The last waypoint has waypointNumber equal to its connected count; with
				// patrolOnce set, arriving there picks a neighbour and then stops patrolling.
				if(curWayPoint.waypointNumber == curWayPoint.connected.Count &&  patrolOnce == true){
					if(Vector3.Distance(waypointPosition, myTransform.position) < pickNextWaypointDistance) {
						// Int Random.Range excludes its top, so any connected entry may be picked.
						curWayPoint = curWayPoint.connected[UnityEngine.Random.Range(0,curWayPoint.connected.Count)];
					yield break;
					}
				}
				else{
				if(Vector3.Distance(waypointPosition, myTransform.position) < pickNextWaypointDistance) {
	            	curWayPoint = curWayPoint.connected[UnityEngine.Random.Range(0,curWayPoint.connected.Count)];
				}
				}
			
			//switch to the local patrol speed
			if(walkOnPatrol){
				speedAmt = walkSpeed;
			}
			if(!walkOnPatrol){
				speedAmt = runSpeed;
			}
				// Steps toward the position read before the switch, so a new waypoint is only
				// headed for on the next iteration.
				MoveTowards(waypointPosition, true);
				// One step per physics tick keeps SimpleMove in step with the physics update.
				yield return new WaitForFixedUpdate();
		}
	}
	
	
	//-------------------------------
	// Rotating towards
	void RotateTowards(Vector3 position) {
		// update the speed as we may have changed it
		SetSpeed();
			
		Vector3 vectorToTarget = position - myTransform.position;
		//want to remove the height perpendicular to the terrain we always want to make sure the character is pointing straight up not at an angle to its feet (if you hit a spot that's not at a 90' angle to the enemy the enemy will look at an angle)
		vectorToTarget.y = 0;
		
		// if we are really close to the position just return
		if (vectorToTarget.magnitude < 0.1f) return;
		
		// Turns ten times faster than MoveTowards so it faces the spot quickly while standing.
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(vectorToTarget), rotationSpeed * Time.deltaTime * 10);
		// Keeps only yaw so the model stays upright on slopes.
		myTransform.eulerAngles = new Vector3(0, myTransform.eulerAngles.y, 0);
	}
	
	/// <summary>
	/// Returns true once within 0.5 units on the ground plane, false while still travelling;
	/// CanMove false turns the character without moving it.
	/// </summary>
	bool MoveTowards(Vector3 position, bool CanMove)
	{
		// takes care of moving
		Vector3 vectorToTarget = position - myTransform.position;
		//we want to remove this so that the enemy always stands up perpendicular to the point they are at
		vectorToTarget.y = 0;
		
		if (vectorToTarget.magnitude < 0.5f)
		{
			// Once there, turn to face the last known player position instead of the waypoint.
			RotateTowards(lastVisiblePlayerPosition);
			SetSpeed();
			return true;
		}
		
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(vectorToTarget), rotationSpeed * Time.deltaTime);
		myTransform.eulerAngles = new Vector3(0, myTransform.eulerAngles.y, 0);
		Vector3 forward = myTransform.TransformDirection(Vector3.forward);
		// Facing factor: 1 when aimed at the target, 0 when side-on or behind, so the AI turns
		// before it walks.
		float vectorDot = Vector3.Dot(forward, vectorToTarget.normalized);
		vectorDot = Mathf.Clamp01(vectorDot);
		// Example: speedAmt 1 with the target 60 degrees off gives a dot of 0.5 and moves at 0.5
		// units per second.
		vectorToTarget = forward * speedAmt * vectorDot;
		if (CanMove)
		{
			// move
			controller.SimpleMove(vectorToTarget);
			// update the speed
			SetSpeed();
		}
		else
		{
			// update the speed
			SetSpeed();
		}
		
		return false;
	}
	
	
	//picks the next waypoint
	AutoWayPoint PickNextWaypoint(AutoWayPoint currentWaypoint)
	{
		// Falls back to the current waypoint when no neighbour has the next or previous number.
		AutoWayPoint bestWaypoint = currentWaypoint;
		
		// Walks forward through the numbered chain until the last waypoint, then back down to 1,
		// and repeats; countBackwards records the direction.
		for (int i = currentWaypoint.connected.Count-1; i > -1; i--){
			if (countBackwards == false){
				//this is all to do with the order of the waypoints when adding new waypoints from the autoWaypointEditor. Made it so if they’re only two waypoints in the patrol it will just patrol between the two.
		if (currentWaypoint.waypointNumber !=  currentWaypoint.connected.Count){
		if (currentWaypoint.waypointNumber+1 == currentWaypoint.connected[i].waypointNumber){
				bestWaypoint = currentWaypoint.connected[i];
				break;
			}
		}
		else if (currentWaypoint.waypointNumber -1 == currentWaypoint.connected[i].waypointNumber ){
			bestWaypoint = currentWaypoint.connected[i];
			countBackwards = true;
			break;
		}
			}
		else if (countBackwards == true){
		if (currentWaypoint.waypointNumber != 1){
		if (currentWaypoint.waypointNumber-1 == currentWaypoint.connected[i].waypointNumber){
		bestWaypoint = currentWaypoint.connected[i];
		break;
					}
			
			}
		else if (currentWaypoint.waypointNumber + 1 == currentWaypoint.connected[i].waypointNumber ){
			bestWaypoint = currentWaypoint.connected[i];
			countBackwards = false;
			break;
		}	
		
	}			
		}
		return bestWaypoint;
	}	
	
	
	
	//-------------------------------
	// Animations

	//set speed - plays the walk animation
	void SetSpeed() {
		// Called every movement step; CrossFade on an already playing clip just keeps it running.
		objectWithAnims.animation.CrossFade("walk");
	}
}
