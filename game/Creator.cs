using UnityEngine;

public class Creator : MonoBehaviour {
	int alienId;
	GameObject[] aliens=new GameObject[16];
	
	static public int birdDir;
	static public int playerState;
	/// <summary>
	/// Shared score slots; entries 3 to 5 are cleared on disconnect and entry 0 is compared with
	/// the opponent's score.
	/// </summary>
	static public int[] mydata=new int[6];
	public void AlienCreatable(){
		playerState=0;
		// A fresh array drops the scores from any earlier round.
		mydata=new int[6];
		CreateAlien("reptile");
		CreateAlien("rhinoceros");
		CreateAlien("fbird");
		CreateAlien("fbird");
	}
	public void CreateAlien(string type){
		// Ids are array indexes; the array doubles when it is full.
		if(alienId==aliens.Length)System.Array.Resize(ref aliens,aliens.Length*2);
		GameObject alien = (GameObject)Instantiate(Resources.Load("Aliens/"+type, typeof(GameObject)));
		// The object name is the index, so SetAlien can find it again from a name string.
		alien.transform.name=""+alienId;
		aliens[alienId]=alien;
		alienId++;	
	}
	public void SetAlien(string id){
		if(aliens[int.Parse(id)]!=null&&aliens[int.Parse(id)].transform!=null){
			aliens[int.Parse(id)].transform.SendMessage("Shooted",1);
			aliens[int.Parse(id)]=null;
		}
	}
	public void IntelKilled(int inscore){
		// Starts from a random index and looks forward, wrapping round to the first slot, so any
		// live creature can be found.
		int index=Random.Range(0,alienId);
		GameObject resalien=null;
		for(int idT=index;idT<index+alienId;idT++){	
			if(aliens[idT%alienId]!=null){
				resalien=aliens[idT%alienId];
				break;
			}
		}
		if(resalien==null)return;
		// Birds are worth 3000 and other creatures 1000, added to the running opponent score.
		if(resalien.tag.Equals("fbird"))inscore+=3000;else inscore+=1000;
		var str=inscore+";"+resalien.name+";";
		str=str+(int)resalien.transform.position.x+";"+(int)resalien.transform.position.z+";"+resalien.tag+";";
		this.transform.Find("ViewIns(Clone)").SendMessage("MatchScore",str);
		this.transform.Find("ViewIns(Clone)").SendMessage("SetIntelPoint",inscore);
		
	}
}
