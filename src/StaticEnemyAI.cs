using UnityEngine;

// CodeActivation turns this attack script on; GameController draws the blood overlay while the flag is set.
[System.Serializable]
public class StaticEnemyAI : MonoBehaviour 
{
	public static bool isDrawBloodTexture;
}
