using UnityEngine;

// The HUD shows these counts as "Ammo count / capacity".
[System.Serializable]
public class GunJS : MonoBehaviour 
{
	public static int bulletCount;
	public static int bulletCapacity;
}
