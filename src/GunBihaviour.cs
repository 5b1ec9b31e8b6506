/*
 * Auto-aiming gun that fires at zombies entering its trigger. Each entering zombie is queued, and
 * the state is set to shooting. Every frame, Update drops a dead front target; otherwise it aims 3
 * units above the target's position when the target lies within about 45 degrees of the parent's
 * forward. With an empty queue, the gun returns to its starting rotation. In state 1 the queue is
 * sorted nearest first and, within maxDist, the particles and sound fire. State 2 then waits
 * pauseShotMax seconds before going back to state 1, and an empty queue sets state 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunBihaviour : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		particlesShot = GetComponentsInChildren<ParticleSystem>();
		startRotate = this.transform.localRotation.eulerAngles;
	} 
	
	[System.Serializable]
	public struct ZombeiStract
	{
		
		public ZombieBihaviour zomb;
		public Transform pos;

		public ZombeiStract(ZombieBihaviour z, Transform t)
		{
			
			zomb = z;
			pos = t;

		}
	}

	public ParticleSystem[] particlesShot;
	public Transform tShotPos;


	float pauseShotMax = 0.2f;
	float pauseShotCurr;
	public AudioSource shotSond;
	float maxDist = 15f;
	
	
	public static float killPower = 2;
	
	
	
	Vector3 startRotate;

	Vector3 dir;
	List<ZombeiStract> listTargets = new List<ZombeiStract>();
	bool shotResol =false;
	int state = 0;//0--wait 1--shot 2--pause//
	

	
	void Update () {
		
		if( listTargets.Count > 0)
		{
			
			if (listTargets[0].zomb.flagDeath)
			{ listTargets.RemoveAt(0); return;  }
		
			
			dir =listTargets[0].pos.position + Vector3.up*3 - this.transform.position;
			
			
			
			if( Vector3.Dot( transform.parent.forward.normalized , dir.normalized )>0.7f )
			{
				shotResol =true;
				
				transform.forward = dir;
			 tShotPos.forward = transform.forward;
			 
			}else{
				
				shotResol =false;
			}
			
			
			 
		}else{
			
			 this.transform.localRotation = Quaternion.Euler(startRotate);
		}
		
		
		
		
		if(state==1)
		{
		
			
			
			
			
			if( listTargets.Count>0)
			{
				// Sorting comes after aiming, so this frame's aim used the front target from
				// before the sort.
				listTargets.Sort( new Comparer(transform) );
				
				
				// Compares squared lengths to avoid a square root: 15 units becomes 225.
				if (dir.sqrMagnitude < maxDist*maxDist && shotResol ){
				
				
				
					if (listTargets[0].zomb.flagDeath)
				{ listTargets.RemoveAt(0); return;  }
				
					
				foreach (ParticleSystem sys in particlesShot)
					{
						sys.Play();
						pauseShotCurr = pauseShotMax;


						state =2;
						
					}
					
					shotSond.Play();
				}
				
				
			}else{
			
				state =0;
				
				}
			
			
			
		}else if(state==2)
		{
			
			
			if (pauseShotCurr<0)
				{
				
				state =1;
				
				
				}else{
			
				pauseShotCurr -=Time.deltaTime;
				}
		}
	
	
	
	
	}
	
	class Comparer : IComparer<ZombeiStract>	{

		Transform pos;
		
	public Comparer(Transform t){pos = t;}
	
	
    /// <summary>
    /// Orders targets by squared distance from the gun, closest first.
    /// </summary>
    public int Compare(ZombeiStract x, ZombeiStract y){
		
		float a = (x.pos.position - pos.position ).sqrMagnitude;
		float b = (y.pos.position - pos.position ).sqrMagnitude;
		
		if (a >b)
		{
			return 1;
		}else if(a <b)
		{
			return -1;
		} else
		{
			return 0;
		}
    }
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Zombie")
		{
			listTargets.Add(new ZombeiStract(col.gameObject.GetComponent<ZombieBihaviour>(),col.transform));
			
			state = 1;
		}
	}
	
}
