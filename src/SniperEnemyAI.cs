using UnityEngine;

// GameController draws the blood overlay while the flag is set.
[System.Serializable]
public class SniperEnemyAI : MonoBehaviour 
{
	public static bool isDrawBloodTexture1;
}
