/*
 * Spawns a random pickup at a position and mirrors it over the network. DropItme rolls the drop
 * and the item and spawns it locally. When connected it also sends "gi,x,y,z" to the same-named
 * object on the peer, whose netDrop waits 0.1 s and spawns the same item there.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class dropManager : MonoBehaviour {
	
	public Rigidbody drop01;
	public Rigidbody drop02;
	public Rigidbody drop03;
	
	private Vector3 plus;
	
	// Use this for initialization
	void Start () {
		
		plus = new Vector3(0,0.4f,0);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void DropItme(Vector3 pos)
	{
		
		// Random.value above 0.92 gives roughly an 8% drop chance.
		if (UnityEngine.Random.value>0.92f)
		{
			Vector3 tmp;
			tmp = pos+plus;
			Rigidbody drop;

			// The integer Range excludes its upper bound, so gi is 1, 2 or 3.
			int gi=UnityEngine.Random.Range(1,4);
			switch(gi)
			{
			case 1:
				drop = Instantiate(drop01, tmp, transform.rotation) as Rigidbody; 
				break;
			case 2:
				drop = Instantiate(drop02, tmp, transform.rotation) as Rigidbody; 
				break;
			case 3:
				drop = Instantiate(drop03, tmp, transform.rotation) as Rigidbody; 
				break;
			default:
				break;
			}
			if(GG.GK.isConnected()){
				
				// Invariant culture keeps '.' as the decimal separator, so the peer's parse works
				// in any locale.
				string pos2=gi+","+tmp.x.ToString(CultureInfo.InvariantCulture)+","+tmp.y.ToString(CultureInfo.InvariantCulture)+","+tmp.z.ToString(CultureInfo.InvariantCulture);
				
				GG.GK.sendData(this.gameObject.name, "netDrop", pos2, true); 
				
			}
		}
	}

	void netDrop(string param)
	{
		StartCoroutine ("WaitAndDrop",param);
	}

	IEnumerator WaitAndDrop(string param)
	{
		yield return new WaitForSeconds(0.1f); 
		string[] parts = param.Split(',');
		// A message without exactly four fields, or with gi outside 1–3, spawns nothing.
		if(parts.Length==4)
		{
			int gi=int.Parse(parts[0]);
			float xPos=float.Parse(parts[1], CultureInfo.InvariantCulture);
			float yPos=float.Parse(parts[2], CultureInfo.InvariantCulture);
			float zPos=float.Parse(parts[3], CultureInfo.InvariantCulture);
			
			
			Vector3 pos=new Vector3(xPos,yPos,zPos);
			
			
			Rigidbody tmp;
			switch(gi)
			{
			case 1:
				tmp = Instantiate(drop01, pos, transform.rotation) as Rigidbody; 
				break;
			case 2:
				tmp = Instantiate(drop02, pos, transform.rotation) as Rigidbody; 
				break;
			case 3:
				tmp = Instantiate(drop03, pos, transform.rotation) as Rigidbody; 
				break;
				
			}

		}

		StopCoroutine("WaitAndDrop");
	}


}
