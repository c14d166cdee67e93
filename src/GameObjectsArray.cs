/*
 * Spawns 64 objects in a line at start, each offset from this object by Margins times its index (i
 * = 3 with Margins.x = 2 gives +6 on x).
 */
using UnityEngine;

public class GameObjectsArray : MonoBehaviour
{
	public GameObject GO; 
	public GameObject GOAlt;
	
	public Vector3 Margins;
	public float Synchro;
	
	void Start () 
	{
		for(int i = 1; i < 65; i++)
		{
			var Marge = new Vector2(Margins.x * i, Margins.y * i);
			
			// Random.Range on ints excludes 10, so the roll is 1 to 9 and about one spawn in nine
			// is a GO enemy with randomized timings. The rest use GOAlt when it is set and are
			// otherwise skipped.
			var TypeTab = Random.Range(1, 10);
			
			if(TypeTab == 1)
			{
				GameObject Enemy = Instantiate(GO, new Vector3(transform.position.x + Marge.x + Random.Range(-0.3f, 0.3f), 
				                                                   transform.position.y + Marge.y, 
				                                                   transform.position.z + Random.Range(-0.6f, 0.6f)), Quaternion.identity) as GameObject;
				
				// Each enemy's Enemy1 child starts inside and gets a 30-unit bite trigger
				// distance.
				Enemy.transform.FindChild("Enemy1").GetComponent<Enemy1>().IsOut = false;
				Enemy.transform.FindChild("Enemy1").GetComponent<Enemy1>().DelayStart = Random.Range(0.5f, 2.0f);
				Enemy.transform.FindChild("Enemy1").GetComponent<Enemy1>().BiteTriggerPlayerDistance = 30f;
				Enemy.transform.FindChild("Enemy1").GetComponent<Enemy1>().TimeInOutTrigger = Random.Range(1.0f, 2.0f);
				Enemy.transform.FindChild("Enemy1").GetComponent<Enemy1>().GetOutSpeed = Random.Range(3.0f, 5.0f);
			}
			else if(GOAlt != null)
			{
				Instantiate(GOAlt, new Vector3(
				                                                   transform.position.x + Marge.x, 
				                                                   transform.position.y + Marge.y, 
				                                                   transform.position.z + Random.Range(-0.3f, 0.3f)), 
				                                                   Quaternion.identity);
			}
		}
	}
	
}
