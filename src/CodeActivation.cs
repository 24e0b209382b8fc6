/*
 * Turns off an enemy's patrol script and turns on its AI script once the player is within
 * ZombiActivation units. Start clears the Music and Activated flags. When Activated becomes 1, the
 * range widens to 200 and Music is set.
 */
using UnityEngine;

[System.Serializable]
public class CodeActivation : MonoBehaviour 
{
	public PatrolBehavior patrolScript;
	public StaticEnemyAI AIscript;
	public Transform enemy;
	public Transform player;
	public float ZombiActivation = 10;
	public AudioClip music;
	public int counter;
	
	
	public void  Start (){
		
		counter=0;
		PlayerPrefs.SetInt("Music",0);
		PlayerPrefs.SetInt("Activated",0);
		
		
	
	}
	
	
	public void  Update (){
if(PlayerPrefs.GetInt("Activated")==1)
		{
			ZombiActivation = 200;
			PlayerPrefs.SetInt("Music",1);
}
	
		
		if(Vector3.Distance(player.position, enemy.position) <= ZombiActivation)
		{
			patrolScript.enabled = false;
			AIscript.enabled = true;
		}
			
	
	
	}
	
	public void  Main (){
	}
}
