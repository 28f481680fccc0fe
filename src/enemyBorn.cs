/*
 * Spawns enemy tanks in waves, at most one every 1.8 seconds, from five spawn points and five tank
 * prefabs. Start loads per-wave counts from a binary resource and seeds the shared static enemyNum
 * and enemyDiff for wave 0. Update moves to the next wave once enemyNum is zero or below, pauses,
 * then spawns the lowest tank type that still has a count, generating harder waves when the table
 * runs out. When connected, the side that is not a client spawns and sends each tank's data
 * through addIDandChecknet, and netBorn rebuilds a tank from such data.
 */
using System;
using System.IO;
using System.Globalization;
using UnityEngine;

public class enemyBorn : MonoBehaviour {
	
	/// <summary>
	/// Prefabs for tank types 1 to 5; the type number sent over the network picks enemy01 through
	/// enemy05.
	/// </summary>
	public Rigidbody enemy01;
	public Rigidbody enemy02;
	public Rigidbody enemy03;
	public Rigidbody enemy04;
	public Rigidbody enemy05;
	
	/// <summary>
	/// Spawn points 1 to 5; the same number, called rote in the code, picks whose rotation a tank
	/// gets on both sides of a connection.
	/// </summary>
	public Transform bornpoint01;
	public Transform bornpoint02;
	public Transform bornpoint03;
	public Transform bornpoint04;
	public Transform bornpoint05;
	
	/// <summary>
	/// Spawn gate: set 1.8 seconds ahead after each spawn attempt, and Update spawns only once
	/// Time.time passes it.
	/// </summary>
	private float lastBornTime;
	/// <summary>
	/// Index into EW of the current wave; Update keeps it below 99 so wave + 1 stays inside the
	/// array.
	/// </summary>
	private byte wave;
	/// <summary>
	/// Set when a wave ends; while true, Update spawns nothing until Time.time passes lastBornTime
	/// + 0.7.
	/// </summary>
	private bool isWaveEnd;
	
	/// <summary>
	/// Tanks counted for the current wave, set to the sum of its five counts when the wave starts.
	/// This class never lowers it; it is public static, so other code can.
	/// </summary>
	public static int enemyNum;
	/// <summary>
	/// diff of the current wave, copied out when the wave starts; this class does not read it back.
	/// </summary>
	public static int enemyDiff;
	
	/// <summary>
	/// Next ID for a spawned tank's enemyAI; it counts up across all waves and advances only where
	/// tanks are spawned locally.
	/// </summary>
	private int tankIndex;
	
	/// <summary>
	/// One wave: how many tanks of each type 1 to 5 remain to spawn, plus diff. In the resource
	/// each record is 7 bytes, five count bytes then diff as a little-endian UInt16.
	/// </summary>
	public struct enemyWaves
	{
		public byte tank01;
		public byte tank02;
		public byte tank03;
		public byte tank04;
		public byte tank05;
		
		/// <summary>
		/// A diff of 0 marks an empty slot, which Update fills by copying the previous wave and
		/// making it harder.
		/// </summary>
		public ushort diff;
	}
	
	/// <summary>
	/// Up to 100 waves; slots the resource leaves empty stay zero until Update generates them.
	/// </summary>
	private enemyWaves[] EW = new enemyWaves[100];
	
	/// <summary>
	/// Player tanks; a spawn point within 3 units of either is skipped. Without a connection
	/// tankother is tankmy, so one tank is checked twice.
	/// </summary>
	public Transform tankmy;
	public Transform tankother;
	
	void Start()
	{
		isWaveEnd = false;
		wave = 0;
		tankIndex = 0;
		
		// Loading must come before EW[0] is read. With no resource EW[0] is all zero, so enemyNum
		// starts at 0 and the first Update moves to a generated wave 1 of two type 5 tanks with
		// diff 8.
		LoadTankWaves();
		lastBornTime = Time.time;
		
		// E.g. counts 3,2,0,0,1 give enemyNum 6.
		enemyNum = EW[wave].tank01 + EW[wave].tank02 + EW[wave].tank03 + EW[wave].tank04 + EW[wave].tank05;
		enemyDiff = EW[wave].diff;
		
		if(GG.GK.isConnected())
		{
			// In a connected game the second player's tank is found by the object name tankOther.
			tankother = GameObject.Find("tankOther").transform;
		}
		else
		{
			tankother = tankmy;
		}
	}
	
	/// <summary>
	/// Gives a new tank the next ID and, when connected, sends type, spawn point number, x, y, z
	/// and ID as six comma-separated fields, e.g. "2,3,1.5,0.1,-4,7".
	/// </summary>
	private void addIDandChecknet(Rigidbody tmp, byte tankType, byte rote, Vector3 bornPt)
	{
		enemyAI tmp_ai = tmp.GetComponent<enemyAI>();
		tmp_ai.tankID = tankIndex;
		
		
		if(GG.GK.isConnected())
		{
			// Invariant culture writes a dot as the decimal separator, so a locale that uses
			// commas cannot add fields and fail netBorn's six-field check.
			string datatemp = tankType + "," + rote + "," + bornPt.x.ToString(CultureInfo.InvariantCulture) + "," + bornPt.y.ToString(CultureInfo.InvariantCulture) + "," + bornPt.z.ToString(CultureInfo.InvariantCulture) + "," + tankIndex;
			
			// The second argument is the name of this class's netBorn method, which parses this
			// exact format.
			GG.GK.sendData("eb02", "netBorn", datatemp, true);
		}
		
		
		// Advanced after the send, so the sent ID is the one just assigned.
		tankIndex++;
	}
	
	
	/// <summary>
	/// Rebuilds a tank from a received six-field string. The position already holds the sender's
	/// random offset, so only the rotation comes from the local spawn point. It leaves EW, enemyNum
	/// and tankIndex alone.
	/// </summary>
	private void netBorn(string param)
	{
		string[] datatemp = param.Split(',');
		
		// Any other field count is ignored; a non-numeric field makes Parse throw, and a type or
		// point number outside 1 to 5 spawns nothing.
		if(datatemp.Length != 6)
		{
			return;
		}
		
		byte tankType = byte.Parse(datatemp[0]);
		byte bornRote = byte.Parse(datatemp[1]);
		float xPos = float.Parse(datatemp[2], CultureInfo.InvariantCulture);
		float yPos = float.Parse(datatemp[3], CultureInfo.InvariantCulture);
		float zPos = float.Parse(datatemp[4], CultureInfo.InvariantCulture);
		int tankid = int.Parse(datatemp[5]);
		
		// The outer switch picks the spawn point for the rotation and the inner chain picks the
		// prefab; e.g. "4,2,..." instantiates enemy04 with bornpoint02's rotation.
		switch(bornRote)
		{
			case 1:
				if(tankType == 1)
				{
					Rigidbody tank = Instantiate(enemy01, new Vector3(xPos, yPos, zPos), bornpoint01.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					// Uses the received ID, not tankIndex, so both sides hold the same ID for this
					// tank.
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 2)
				{
					Rigidbody tank = Instantiate(enemy02, new Vector3(xPos, yPos, zPos), bornpoint01.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 3)
				{
					Rigidbody tank = Instantiate(enemy03, new Vector3(xPos, yPos, zPos), bornpoint01.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 4)
				{
					Rigidbody tank = Instantiate(enemy04, new Vector3(xPos, yPos, zPos), bornpoint01.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 5)
				{
					Rigidbody tank = Instantiate(enemy05, new Vector3(xPos, yPos, zPos), bornpoint01.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				break;
			case 2:
				if(tankType == 1)
				{
					Rigidbody tank = Instantiate(enemy01, new Vector3(xPos, yPos, zPos), bornpoint02.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 2)
				{
					Rigidbody tank = Instantiate(enemy02, new Vector3(xPos, yPos, zPos), bornpoint02.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 3)
				{
					Rigidbody tank = Instantiate(enemy03, new Vector3(xPos, yPos, zPos), bornpoint02.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 4)
				{
					Rigidbody tank = Instantiate(enemy04, new Vector3(xPos, yPos, zPos), bornpoint02.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 5)
				{
					Rigidbody tank = Instantiate(enemy05, new Vector3(xPos, yPos, zPos), bornpoint02.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				break;
			case 3:
				if(tankType == 1)
				{
					Rigidbody tank = Instantiate(enemy01, new Vector3(xPos, yPos, zPos), bornpoint03.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 2)
				{
					Rigidbody tank = Instantiate(enemy02, new Vector3(xPos, yPos, zPos), bornpoint03.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 3)
				{
					Rigidbody tank = Instantiate(enemy03, new Vector3(xPos, yPos, zPos), bornpoint03.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 4)
				{
					Rigidbody tank = Instantiate(enemy04, new Vector3(xPos, yPos, zPos), bornpoint03.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 5)
				{
					Rigidbody tank = Instantiate(enemy05, new Vector3(xPos, yPos, zPos), bornpoint03.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				break;
			case 4:
				if(tankType == 1)
				{
					Rigidbody tank = Instantiate(enemy01, new Vector3(xPos, yPos, zPos), bornpoint04.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 2)
				{
					Rigidbody tank = Instantiate(enemy02, new Vector3(xPos, yPos, zPos), bornpoint04.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 3)
				{
					Rigidbody tank = Instantiate(enemy03, new Vector3(xPos, yPos, zPos), bornpoint04.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 4)
				{
					Rigidbody tank = Instantiate(enemy04, new Vector3(xPos, yPos, zPos), bornpoint04.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 5)
				{
					Rigidbody tank = Instantiate(enemy05, new Vector3(xPos, yPos, zPos), bornpoint04.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				break;
			case 5:
				if(tankType == 1)
				{
					Rigidbody tank = Instantiate(enemy01, new Vector3(xPos, yPos, zPos), bornpoint05.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 2)
				{
					Rigidbody tank = Instantiate(enemy02, new Vector3(xPos, yPos, zPos), bornpoint05.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 3)
				{
					Rigidbody tank = Instantiate(enemy03, new Vector3(xPos, yPos, zPos), bornpoint05.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 4)
				{
					Rigidbody tank = Instantiate(enemy04, new Vector3(xPos, yPos, zPos), bornpoint05.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				else if(tankType == 5)
				{
					Rigidbody tank = Instantiate(enemy05, new Vector3(xPos, yPos, zPos), bornpoint05.rotation) as Rigidbody;
					enemyAI tmp_ai = tank.GetComponent<enemyAI>();
					tmp_ai.tankID = tankid;
				}
				break;
			default:
				break;
		}
	}
	
	void Update()
	{
		// Keeps wave + 1 inside the array. At wave 99 its record, counts still to spawn, moves to
		// slot 0, the later slots are emptied, and the extended waves go on from it.
		if(wave >= EW.Length - 1)
		{
			EW[0] = EW[wave];
			Array.Clear(EW, 1, EW.Length - 1);
			wave = 0;
		}
		
		// Generates the next wave when its slot is empty: a copy of the current one with two more
		// type 5 tanks and diff raised by 8, e.g. counts 3,2,0,0,1 with diff 10 become 3,2,0,0,3
		// with diff 18. As this check comes before any spawning of a wave, the copy holds the full
		// counts.
		if(EW[wave + 1].diff == 0)
		{
			EW[wave + 1] = EW[wave];
			
			EW[wave + 1].tank05 += 2;
			EW[wave + 1].diff += 8;
		}
		
		// Advancing resets enemyNum from the new wave's counts and starts the pause handled below.
		if(enemyNum <= 0)
		{
			isWaveEnd = true;
			wave += 1;
			
			enemyNum = EW[wave].tank01 + EW[wave].tank02 + EW[wave].tank03 + EW[wave].tank04 + EW[wave].tank05;
			enemyDiff = EW[wave].diff;
		}
		
		if(isWaveEnd)
		{
			// lastBornTime is 1.8 seconds past the last spawn, so the pause ends about 2.5 seconds
			// after it; e.g. a spawn at 10 s gives 11.8, and spawning resumes after 12.5 s.
			if(Time.time > lastBornTime + 0.7f)
			{
				isWaveEnd = false;
			}
			
			return;
		}
		
		if(Time.time > lastBornTime)
		{
			// A connected client leaves spawning to the other side; such tanks are rebuilt in
			// netBorn.
			if(GG.GK.isConnected() && GG.GK.isClient)
			{
				return;
			}
			
			Vector3 randPt = new Vector3();
			// The int overload of Random.Range excludes its maximum, so each offset is -1 or 0; y
			// lifts the tank 0.1 above the point.
			randPt.x = UnityEngine.Random.Range(-1, 1);
			randPt.z = UnityEngine.Random.Range(-1, 1);
			randPt.y = 0.1f;
			
			
			Transform tmpBornPt;
			
			Rigidbody tank;
			
			int randNum = UnityEngine.Random.Range(1, 6);
			// randNum is 1 to 5. If either player tank is within 3 units of that point, the next
			// in the cycle 1-2-3-4-5-1 is tried, then the one after, used unchecked; e.g. roll 4
			// with players near 4 and 5 spawns at point 1. tmpRote always holds the number of
			// tmpBornPt.
			switch(randNum)
			{
				case 1:
					tmpBornPt = bornpoint01;
					byte tmpRote = 1;
					if(Vector3.Distance(tankmy.transform.position, bornpoint01.position) < 3.0f || Vector3.Distance(tankother.transform.position, bornpoint01.position) < 3.0f)
					{
						tmpRote = 2;
						
						tmpBornPt = bornpoint02;
						if(Vector3.Distance(tankmy.transform.position, bornpoint02.position) < 3.0f || Vector3.Distance(tankother.transform.position, bornpoint02.position) < 3.0f)
						{
							tmpRote = 3;
						
							tmpBornPt = bornpoint03;
						}
					}
					if(EW[wave].tank01 > 0)
					{
						EW[wave].tank01 -= 1;
						tank = Instantiate(enemy01, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						// The same offset position is sent, so the other side spawns the tank at
						// this exact spot.
						addIDandChecknet(tank, 1, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank02 > 0)
					{
						EW[wave].tank02 -= 1;
						tank = Instantiate(enemy02, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 2, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank03 > 0)
					{
						EW[wave].tank03 -= 1;
						tank = Instantiate(enemy03, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 3, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank04 > 0)
					{
						EW[wave].tank04 -= 1;
						tank = Instantiate(enemy04, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 4, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank05 > 0)
					{
						EW[wave].tank05 -= 1;
						tank = Instantiate(enemy05, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 5, tmpRote, tmpBornPt.position + randPt);
					}
					
					break;
				case 2:
					tmpBornPt = bornpoint02;
					tmpRote = 2;
					if(Vector3.Distance(tankmy.transform.position, bornpoint02.position) < 3.0f || Vector3.Distance(tankother.transform.position, bornpoint02.position) < 3.0f)
					{
						tmpRote = 3;
						
						tmpBornPt = bornpoint03;
						if(Vector3.Distance(tankmy.transform.position, bornpoint03.position) < 3.0f || Vector3.Distance(tankother.transform.position, bornpoint03.position) < 3.0f)
						{
							tmpRote = 4;
						
							tmpBornPt = bornpoint04;
						}
					}
					if(EW[wave].tank01 > 0)
					{
						EW[wave].tank01 -= 1;
						tank = Instantiate(enemy01, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 1, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank02 > 0)
					{
						EW[wave].tank02 -= 1;
						tank = Instantiate(enemy02, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 2, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank03 > 0)
					{
						EW[wave].tank03 -= 1;
						tank = Instantiate(enemy03, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 3, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank04 > 0)
					{
						EW[wave].tank04 -= 1;
						tank = Instantiate(enemy04, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 4, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank05 > 0)
					{
						EW[wave].tank05 -= 1;
						tank = Instantiate(enemy05, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 5, tmpRote, tmpBornPt.position + randPt);
					}
					
					break;
				case 3:
					tmpBornPt = bornpoint03;
					tmpRote = 3;
					if(Vector3.Distance(tankmy.transform.position, bornpoint03.position) < 3.0f || Vector3.Distance(tankother.transform.position, bornpoint03.position) < 3.0f)
					{
						tmpRote = 4;
						
						tmpBornPt = bornpoint04;
						if(Vector3.Distance(tankmy.transform.position, bornpoint04.position) < 3.0f || Vector3.Distance(tankother.transform.position, bornpoint04.position) < 3.0f)
						{
							tmpRote = 5;
						
							tmpBornPt = bornpoint05;
						}
					}
					if(EW[wave].tank01 > 0)
					{
						EW[wave].tank01 -= 1;
						tank = Instantiate(enemy01, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 1, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank02 > 0)
					{
						EW[wave].tank02 -= 1;
						tank = Instantiate(enemy02, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 2, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank03 > 0)
					{
						EW[wave].tank03 -= 1;
						tank = Instantiate(enemy03, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 3, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank04 > 0)
					{
						EW[wave].tank04 -= 1;
						tank = Instantiate(enemy04, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 4, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank05 > 0)
					{
						EW[wave].tank05 -= 1;
						tank = Instantiate(enemy05, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 5, tmpRote, tmpBornPt.position + randPt);
					}
					
					break;
				case 4:
					tmpBornPt = bornpoint04;
					tmpRote = 4;
					if(Vector3.Distance(tankmy.transform.position, bornpoint04.position) < 3.0f || Vector3.Distance(tankother.transform.position, bornpoint04.position) < 3.0f)
					{
						tmpRote = 5;
						
						tmpBornPt = bornpoint05;
						if(Vector3.Distance(tankmy.transform.position, bornpoint05.position) < 3.0f || Vector3.Distance(tankother.transform.position, bornpoint05.position) < 3.0f)
						{
							tmpRote = 1;
						
							tmpBornPt = bornpoint01;
						}
					}
					if(EW[wave].tank01 > 0)
					{
						EW[wave].tank01 -= 1;
						tank = Instantiate(enemy01, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 1, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank02 > 0)
					{
						EW[wave].tank02 -= 1;
						tank = Instantiate(enemy02, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 2, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank03 > 0)
					{
						EW[wave].tank03 -= 1;
						tank = Instantiate(enemy03, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 3, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank04 > 0)
					{
						EW[wave].tank04 -= 1;
						tank = Instantiate(enemy04, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 4, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank05 > 0)
					{
						EW[wave].tank05 -= 1;
						tank = Instantiate(enemy05, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 5, tmpRote, tmpBornPt.position + randPt);
					}
					
					break;
				case 5:
					tmpBornPt = bornpoint05;
					tmpRote = 5;
					if(Vector3.Distance(tankmy.transform.position, bornpoint05.position) < 3.0f || Vector3.Distance(tankother.transform.position, bornpoint05.position) < 3.0f)
					{
						tmpRote = 1;
						
						tmpBornPt = bornpoint01;
						if(Vector3.Distance(tankmy.transform.position, bornpoint01.position) < 3.0f || Vector3.Distance(tankother.transform.position, bornpoint01.position) < 3.0f)
						{
							tmpRote = 2;
						
							tmpBornPt = bornpoint02;
						}
					}
					if(EW[wave].tank01 > 0)
					{
						EW[wave].tank01 -= 1;
						tank = Instantiate(enemy01, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 1, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank02 > 0)
					{
						EW[wave].tank02 -= 1;
						tank = Instantiate(enemy02, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 2, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank03 > 0)
					{
						EW[wave].tank03 -= 1;
						tank = Instantiate(enemy03, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 3, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank04 > 0)
					{
						EW[wave].tank04 -= 1;
						tank = Instantiate(enemy04, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 4, tmpRote, tmpBornPt.position + randPt);
					}
					else if(EW[wave].tank05 > 0)
					{
						EW[wave].tank05 -= 1;
						tank = Instantiate(enemy05, tmpBornPt.position + randPt, tmpBornPt.rotation) as Rigidbody;
						addIDandChecknet(tank, 5, tmpRote, tmpBornPt.position + randPt);
					}
					
					break;
				default:
					break;
			}
			
			
			// Set after every attempt, even when no count remained to spawn.
			lastBornTime = Time.time + 1.8f;
		}
		
	}
	
	/// <summary>
	/// Fills EW from slot 0 with 7-byte records from the TextAsset at Resources/data/enemyWaves.
	/// The loop ends only when BinaryReader throws EndOfStreamException at the end of the data.
	/// </summary>
	void LoadTankWaves()
	{
		object rc = Resources.Load("data/enemyWaves", typeof(TextAsset));
		if(rc == null)
		{
			return;
		}
		
		TextAsset tasset = rc as TextAsset;
		Stream readstream = new MemoryStream(tasset.bytes);
	
		if(tasset == null)
		{
			return;
		}
		
		BinaryReader br = new BinaryReader(readstream);
		
		try
		{
			int i = 0;
			while(true)
			{
				// A record cut off by the end keeps the fields read before it, the rest stay as
				// they were.
				EW[i].tank01 = br.ReadByte();
				EW[i].tank02 = br.ReadByte();
				EW[i].tank03 = br.ReadByte();
				EW[i].tank04 = br.ReadByte();
				EW[i].tank05 = br.ReadByte();
				EW[i].diff = br.ReadUInt16();
				
				i++;
			}
		}
		catch(EndOfStreamException ex)
		{
			ex.ToString();
			
			return;
		}
	}
}
