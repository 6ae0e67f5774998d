// Stand-in for the first-person shooter kit (not the kit's code): the player walker that follows
// its target, the player's health and death, and the fields that the game scripts set on the
// player's input, weapons, enemies and waypoints.
using System.Collections.Generic;
using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour
{
    public Transform myTransform;
    public bool IsMoving;
    public Transform _targetTransform;
    const float walkSpeed = 10;

    void Awake()
    {
        if (myTransform == null) myTransform = transform;
    }

    void Update()
    {
        if (!IsMoving || _targetTransform == null) return;
        myTransform.position = Vector3.MoveTowards(myTransform.position, _targetTransform.position, walkSpeed * Time.deltaTime);
        if (myTransform.position == _targetTransform.position) IsMoving = false;
    }
}

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100;

    /// <summary>The player dies: the level starts again.</summary>
    public void Die() => Application.LoadLevel(Application.loadedLevel);
}

public class InputControl : MonoBehaviour
{
    public bool fireButton, zoomHold, reloadPress, selectNextPress, crouchHold;
}

public class PlayerWeapons : MonoBehaviour
{
    public static int firstWeapon;
}

public class CharacterDamage : MonoBehaviour
{
    public bool hoisinh;
    public float hitPoints;
    public int NumberEnemy;
}

public class AI : MonoBehaviour
{
    public AutoWayPoint firstWayPoint, curWayPoint;
    public Vector3 firstWayPos;
    public Transform targetPosition;
    public Transform[] ListPositionMove;
    public int NumberBoom;
}

public class AutoWayPoint : MonoBehaviour
{
    public int waypointNumber;
    public List<AutoWayPoint> connected = new List<AutoWayPoint>();
}
