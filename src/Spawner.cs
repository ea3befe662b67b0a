/*
 * Drops falling objects into the scene on a self-rescheduling timer and sets difficulty by level.
 * Start reads level and game type from PlayerPrefs, sets lane count, fall speed, spawn interval,
 * spawn cap and how many prefabs of each array are eligible, then schedules Spawn. Each Spawn
 * picks a prefab and a lane and gives it a downward velocity. It also counts regular objects and
 * adds their tag's points to a running maximum score. In infinite mode reaching the cap raises the
 * level; in arcade it stops spawning and loads the end scene, passing level, score and mode
 * through PlayerPrefs.
 */
using System;
using UnityEngine;

public class Spawner : MonoBehaviour {
	
	/// <summary>
	/// Spawn draws only from the front of each array, up to the counts below, so the arrays must
	/// hold at least 7 regular, 4 damaging and 1 special prefab for the highest levels.
	/// </summary>
	public GameObject[] spawnableObjects;
	public GameObject[] spawnableDamagingObjects;
	public GameObject[] spawnableSpecialObjects;
	
	
	/// <summary>
	/// Lane start positions, rebuilt by SetSpawnPoints whenever a level is prepared.
	/// </summary>
	Vector3[] spawnpoints;
	
	/// <summary>
	/// Start always replaces this inspector value through the level setup.
	/// </summary>
	public float SpawnRate = SPAWN_SLOW;
	public float initialDelay = 3f;
	/// <summary>
	/// Negative, so every spawned object falls.
	/// </summary>
	private float speed = SPEED_ZERO;
	
	/// <summary>
	/// Each count sets how many leading prefabs are eligible; damagingobjects also picks the Spawn
	/// branch: 0 easy, 1–2 average, 3 or more expert.
	/// </summary>
	private int spawnableobjects=1;
	private int damagingobjects=0;
	private int specialgobjects=0;
	
	/// <summary>
	/// spawnedcount counts only regular objects and is never reset, so in infinite mode maxSpawn
	/// acts as a running total.
	/// </summary>
	private int maxSpawn=100;
	private int spawnedcount=0;
	
	private int level=1;
	private int Gametype=1; //1-Infinite game, 0-Arcade
	
	/// <summary>
	/// Points of every regular object spawned, saved as maxpossiblescore for the end scene.
	/// </summary>
	private int maxachievablescore=0;
	
	static readonly int DROP_FOUR=4;
	static readonly int DROP_FIVE=5;
	static readonly int DROP_SIX=6;
	static readonly int DROP_THREE=3;
	
	/// <summary>
	/// Fall speeds in world units per second; more negative is faster.
	/// </summary>
	static readonly float SPEED_ZERO=-2.5f;
	static readonly float SPEED_ONE=-3.5f;
	static readonly float SPEED_TWO=-4.7f;
	static readonly float SPEED_THREE=-6.0f;
	static readonly float SPEED_FOUR=-7.2f;

	static readonly float SPAWN_SLOWEST=2f;
	static readonly float SPAWN_SLOW=1f;
	static readonly float SPAWN_FAST=.82f;
	static readonly float SPAWN_FASTER=.65f;
	static readonly float SPAWN_FASTEST=.40f;
	
    // Use this for initialization
	
	void Start () {
	
			// Arcade uses the stored level, default 0; infinite mode ignores it and always starts
			// at level 1.
			level = PlayerPrefs.GetInt("level",0);
			Gametype = PlayerPrefs.GetInt("gametype",1);
			maxachievablescore=0;
		    if(Gametype==Constants.ARCADE)
			{
				PrepareArcadeLevel(level);
			}
			else
			{
				level=1;
				PrepareInfiniteLevel(level);
			}
		
			// Spawn reschedules itself, so this one call starts the whole loop.
			Invoke("Spawn",initialDelay);

	}
	
	/// <summary>
	/// Sets one arcade level in bands: below 4 uses three lanes and only regular objects until
	/// level 3, 4–7 uses four lanes, 8–10 five, and above 10 a formula. Fields a band does not set
	/// keep their previous values.
	/// </summary>
	private void PrepareArcadeLevel(int level)
	{
		if(level<4)
		{
			speed=SPEED_ZERO;
			SpawnRate = SPAWN_SLOW;
			// Level 1 draws only the first regular prefab, level 2 the first two.
			this.spawnableobjects = level;
			
			if(level==1)
				maxSpawn=15;
			else if(level == 2)
				maxSpawn=20;
			else if(level==3)
			{
				maxSpawn=20;
				speed=SPEED_ONE;
				SpawnRate=SPAWN_SLOW;
				this.damagingobjects=1;
			}
			SetSpawnPoints(DROP_THREE);
		}
		else if(level>=4 && level<8)
		{
			this.damagingobjects=1;
		    SetSpawnPoints(DROP_FOUR);
			speed=SPEED_TWO;
			SpawnRate = SPAWN_FAST;
			if(level==4)
			{
				maxSpawn=25;
				speed=SPEED_ONE;
				spawnableobjects=3;
			}
			else if(level==5)
			{
				maxSpawn=25;
				this.spawnableobjects=4;
			}
			else if(level==6)
			{
				maxSpawn=35;
				this.damagingobjects=2;
				spawnableobjects=4;
			}
			else if(level==7)
			{
				maxSpawn=35;
				this.damagingobjects=3;
				spawnableobjects=5;
			}
		
		}
		else if(level>=8 && level<11)
		{
			
			this.damagingobjects=3;
			this.spawnableobjects=5;
			if(level==8)
			{
				maxSpawn=40;
				SpawnRate = SPAWN_FASTER;
				speed=SPEED_THREE;
			}
			else if(level==9)
			{
				maxSpawn=40;
				SpawnRate = SPAWN_FASTER;
				speed=SPEED_THREE;
			}
			else 
			{
				this.spawnableobjects=6;
				this.damagingobjects=4;
				maxSpawn=50;
				SpawnRate = SPAWN_FASTEST;
				speed=SPEED_FOUR;
			}
			
			if(Preferences.isBonusLivesActivated())
			specialgobjects=1;
			SetSpawnPoints(DROP_FIVE);

		}
		else 
		{
			damagingobjects=4;
			// The cap grows by 5 per level past 10, so level 12 gets 60.
			maxSpawn=50 + (level-10)*5;
			
			
			if(level<14)
			{
				this.spawnableobjects=6;
			    SetSpawnPoints(DROP_FIVE);
				SpawnRate = SPAWN_FASTEST;
				// Integer division steps speed every two levels: level 11 keeps -7.2, levels 12
				// and 13 get -8.2.
				speed=SPEED_FOUR - ((level-10)/2);
			}
			else
			{
				// A seventh regular prefab is eligible only when pepper is unlocked.
				if(Preferences.isPepperUnlocked())
				{
					this.spawnableobjects=7;
				}
				else
				{
					this.spawnableobjects=6;
				}
				// The interval shrinks 0.005 s per level and speed drops 1 per level past 10:
				// level 14 gives 0.33 s and -11.2.
				SpawnRate = SPAWN_FASTEST - ((level*5) / 1000f);
			    speed=SPEED_FOUR - ((level-10));
				
				SetSpawnPoints(DROP_SIX);
			}
			
			
			
			
			if(Preferences.isBonusLivesActivated())
			specialgobjects=1;

		}
	}
	
	/// <summary>
	/// Same banding as arcade, with larger caps and damaging prefabs from level 1. Spawn calls it
	/// again with each next level when the cap is reached.
	/// </summary>
	private void PrepareInfiniteLevel(int level)
	{
		if(level<4)
		{
			speed=SPEED_ZERO;
			damagingobjects=1;
			SpawnRate = SPAWN_SLOW;
			spawnableobjects = level;
			
			if(level==1)
				maxSpawn=25;
			else if(level == 2)
				maxSpawn=35;
			else if(level==3)
			{
				maxSpawn=40;
				speed=SPEED_ONE;
				SpawnRate=SPAWN_SLOW;
				damagingobjects=2;
			}
			SetSpawnPoints(DROP_THREE);
		}
		else if(level>=4 && level<8)
		{
			// Level 6 lowers this to 2, returning that level to Spawn's average branch.
			damagingobjects=3;
			
			if(Preferences.isBonusLivesActivated())
			specialgobjects=1;

			SetSpawnPoints(DROP_FOUR);
			speed=SPEED_TWO;
			SpawnRate = SPAWN_FAST;
			if(level==4)
			{
				maxSpawn=50;
				speed=SPEED_ONE;
				spawnableobjects=3;
			}
			else if(level==5)
			{
				maxSpawn=65;
				this.spawnableobjects=4;
			}
			else if(level==6)
			{
				maxSpawn=70;
				damagingobjects=2;
				spawnableobjects=4;
			}
			else if(level==7)
			{
				maxSpawn=80;
				damagingobjects=4;
				spawnableobjects=5;
			}
		
		}
		else if(level>=8 && level<11)
		{
			if(Preferences.isBonusLivesActivated())
			specialgobjects=1;
			damagingobjects=4;
			spawnableobjects=5;
			if(level==8)
			{
				maxSpawn=95;
				SpawnRate = SPAWN_FASTER;
				speed=SPEED_THREE;
			}
			else if(level==9)
			{
				maxSpawn=115;
				SpawnRate = SPAWN_FASTER;
				speed=SPEED_THREE;
			}
			else 
			{
				spawnableobjects=6;
				damagingobjects=4;
				maxSpawn=130;
				SpawnRate = SPAWN_FASTEST;
				speed=SPEED_FOUR;
			}
			SetSpawnPoints(DROP_FIVE);
		}
		else 
		{
			if(Preferences.isBonusLivesActivated())
			specialgobjects=1;
			damagingobjects=4;
			if(level<14)
			{
				spawnableobjects=6;
				SetSpawnPoints(DROP_FIVE);
				SpawnRate = SPAWN_FASTEST;
				speed=SPEED_FOUR;
				// The cap grows by 15 per level past 10: level 12 ends at 160 counted spawns.
				maxSpawn= 130+(level-10)*15;
			}
			else
			{
				if(Preferences.isPepperUnlocked())
				{
					this.spawnableobjects=7;
				}
				else
				{
					this.spawnableobjects=6;
				}
				SpawnRate = SPAWN_FASTEST - ((level*5) / 1000f);
			    speed=SPEED_FOUR - ((level-10));
				SetSpawnPoints(DROP_SIX);
			    maxSpawn= 130+(level-10)*15;
			}
			
		}
	}
	
	/// <summary>
	/// Spaces lanes evenly at y 6.5; with four lanes the offset is 3.6 and x is -5.4, -1.8, 1.8 and
	/// 5.4. Zero leaves an empty array.
	/// </summary>
	public void SetSpawnPoints(int numberofspawnpoints)
	{
		spawnpoints = new Vector3[numberofspawnpoints];
		
		if(numberofspawnpoints>0)
		{
			// The lanes split x = -9 to 9 evenly: three sit at -4.5, 0 and 4.5.
			float offset = 18f/(numberofspawnpoints+1);
			
			for(int i=1;i<=numberofspawnpoints;i++)
			{
				spawnpoints[i-1]=new Vector3(-9+(i*offset),6.5f,0);
				
				
			}
		}
		
	}


	/// <summary>
	/// While paused it spawns nothing but still reschedules, so the loop polls until play resumes.
	/// One random draw is shared by the later bucket tests.
	/// </summary>
	void Spawn () {
		
		if(!Utility.gamepaused)
		{
			float random = UnityEngine.Random.value;
			// An exact zero becomes 0.01, so Mathf.Ceil of the scaled draw is at least 1.
			random = (random == 0.0f) ? 0.01f : random;

			if (spawnableobjects > 0 && damagingobjects == 0)
			{ 
				//very Easy/first play
	
				GameObject spawned = (GameObject)Instantiate(spawnableObjects[UnityEngine.Random.Range(0,spawnableobjects)], spawnpoints[UnityEngine.Random.Range(0,spawnpoints.GetLength(0))], Quaternion.identity);
				spawnedcount++;
				addPossibleScore(spawned);
				spawned.GetComponent<Rigidbody2D>().velocity = new Vector2(0, speed);
				
			}
	
			else if (spawnableobjects > 0 && damagingobjects > 0 && damagingobjects < 3)
			{
				//avg play
				if (Mathf.Ceil(random * 4) > 3) {
					// Ceil(random*4) exceeds 3 only above 0.75, so about a quarter of average
					// spawns are damaging; these play their AudioSource and add nothing to the
					// count or score.
					GameObject spawned = (GameObject)Instantiate(spawnableDamagingObjects[UnityEngine.Random.Range(0,damagingobjects)], spawnpoints[UnityEngine.Random.Range(0,spawnpoints.GetLength(0))], Quaternion.identity);
					spawned.audio.Play();
					spawned.GetComponent<Rigidbody2D>().velocity = new Vector2(0, speed);
				}
				else
				{
					GameObject spawned = (GameObject)Instantiate(spawnableObjects[UnityEngine.Random.Range(0,spawnableobjects)], spawnpoints[UnityEngine.Random.Range(0,spawnpoints.GetLength(0))], Quaternion.identity);
					spawnedcount++;
					addPossibleScore(spawned);
					spawned.GetComponent<Rigidbody2D>().velocity = new Vector2(0, speed);
				}
				
			}
			 else if (Mathf.Ceil(random * 10) > 8)
			{
				//expert play
		
				GameObject spawned = (GameObject)Instantiate(spawnableDamagingObjects[UnityEngine.Random.Range(0,2)], spawnpoints[UnityEngine.Random.Range(0,spawnpoints.GetLength(0))], Quaternion.identity);
				spawned.audio.Play();			
				spawned.GetComponent<Rigidbody2D>().velocity = new Vector2(0, speed);
			}
			else if (Mathf.Ceil(random * 10) > 6)
			{
				//expert play
		
				GameObject spawned = (GameObject)Instantiate(spawnableDamagingObjects[UnityEngine.Random.Range(2,damagingobjects)], spawnpoints[UnityEngine.Random.Range(0,spawnpoints.GetLength(0))], Quaternion.identity);
				spawned.audio.Play();			
				spawned.GetComponent<Rigidbody2D>().velocity = new Vector2(0, speed);
			}
			
			else if (specialgobjects > 0 && UnityEngine.Random.value > .95f)
			{
				//special object
				GameObject spawned = (GameObject)Instantiate(spawnableSpecialObjects[UnityEngine.Random.Range(0,specialgobjects)], spawnpoints[UnityEngine.Random.Range(0,spawnpoints.GetLength(0))], Quaternion.identity);
				spawned.GetComponent<Rigidbody2D>().velocity = new Vector2(0, speed);
			}
			else
			{
				//default
				GameObject spawned = (GameObject)Instantiate(spawnableObjects[UnityEngine.Random.Range(0,spawnableobjects)], spawnpoints[UnityEngine.Random.Range(0,spawnpoints.GetLength(0))], Quaternion.identity);
				spawnedcount++;
				addPossibleScore(spawned);
				spawned.GetComponent<Rigidbody2D>().velocity = new Vector2(0, speed);
			}
			
			// Infinite mode raises the level and keeps looping; the next cap sets how many more
			// counted spawns that level lasts.
			if(Gametype==1)
			{
				if(spawnedcount>=maxSpawn)
				{
					level = level+1;
					PrepareInfiniteLevel(level);
				}
			}
			else
			{
				if(spawnedcount>=maxSpawn)
				{
					// Returning skips the reschedule, so nothing more falls while the end scene
					// loads 3 s later.
					Invoke("LoadEndLevel",3);
					return;
				}
			}
		}
		
		Invoke("Spawn", SpawnRate);

	}
	
	/// <summary>
	/// Hands level, possible score and mode to scene index 2 through PlayerPrefs, then loads it.
	/// </summary>
	private void LoadEndLevel()
	{
			PlayerPrefs.SetInt("currentlevel",level);
			PlayerPrefs.SetInt("maxpossiblescore",maxachievablescore);
			PlayerPrefs.SetInt("gametype",Gametype);
			Application.LoadLevel(2); 
	}
	
	/// <summary>
	/// Writes the same keys whenever the component is disabled, including when its scene unloads
	/// mid-level.
	/// </summary>
	void OnDisable() { 
	
		
			PlayerPrefs.SetInt("currentlevel",level);
			PlayerPrefs.SetInt("maxpossiblescore",maxachievablescore);
			PlayerPrefs.SetInt("gametype",Gametype);
		
			if(Gametype==1)
			{
				PlayerPrefs.SetInt("currentlevel",level);
				PlayerPrefs.SetInt("maxpossiblescore",maxachievablescore);
				PlayerPrefs.SetInt("gametype",1); 
			}
	} 
	
	/// <summary>
	/// Adds a fixed value per tag, from 100 for tomato to 700 for cabbage; tags must match exactly
	/// and other tags add nothing.
	/// </summary>
	void addPossibleScore(GameObject o)
	{
		if(o.tag.Equals("tomato"))
			maxachievablescore+=100;
		else if(o.tag.Equals("onion"))
			maxachievablescore+=200;
		else if(o.tag.Equals("brocolli"))
			maxachievablescore+=300;
		else if(o.tag.Equals("carrot"))
			maxachievablescore+=400;
		else if(o.tag.Equals("garlic"))
			maxachievablescore+=500;
		else if(o.tag.Equals("pepper"))
			maxachievablescore+=600;
		else if(o.tag.Equals("cabbage"))
			maxachievablescore+=700;
	}

}
