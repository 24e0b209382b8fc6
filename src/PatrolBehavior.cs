using UnityEngine;

// CodeActivation turns patrolling off, by its enabled flag, once the player comes in range.
[System.Serializable]
public class PatrolBehavior : MonoBehaviour 
{
}
