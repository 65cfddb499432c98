/*
 * Plays a simulated opponent for 60 seconds of real time. Start picks a name and sends it by
 * MatchName. Update then counts a creature every 4 to 19 seconds, adds 3 to 7 bullets, and asks
 * the root object to report it through IntelKilled. SetIntelPoint sets the score passed with the
 * next IntelKilled. When time runs out it sends score, creatures and bullets by SendStatsOf and
 * removes itself.
 */
using UnityEngine;

public class Intelligence : MonoBehaviour {

	int intelScore;
	int intelAlien;
	int intelBullet;
	int _ctime;
	int _time;
	int sttime;
	public void Start () {
		_time=60;
		_ctime=(int)Mathf.Round(Time.realtimeSinceStartup);
		// The int upper bound is exclusive, so any name can be picked.
		int index=Random.Range(0,intells.Length);
		this.SendMessage("MatchName",intells[index]);
		rnds=(int)(Mathf.Round(Time.timeSinceLevelLoad)+Random.Range(4,20));
	}
	int rnds;
	int lastattack;
	public void Update () {
		// These are whole seconds since Start, with both ends rounded: started at 12.6 (13), at
		// 73.2 this is 60 and the match ends.
		int _tt=(int)(Mathf.Round(Time.realtimeSinceStartup)-_ctime);
		// Also past the end, so a frame hitch or a pause that skips the last second still sends the
		// stats once; the component is then removed.
		if(_time-_tt<=0){
			var sendstr=intelScore+";"+intelAlien+";"+intelBullet+";";
			this.SendMessage("SendStatsOf",sendstr);
			Destroy(this.gameObject.GetComponent("Intelligence"));				
		}
		if(_time-_tt>0){
			// The rounded time stays equal for about a second of frames, but rnds moves ahead on
			// the first match, so each draw fires once.
			if(rnds==Mathf.Round(Time.timeSinceLevelLoad)){
				rnds=(int)(Mathf.Round(Time.timeSinceLevelLoad)+Random.Range(4,20));
				intelAlien+=1;
				intelBullet+=Random.Range(3,8);
				transform.root.SendMessage("IntelKilled",intelScore);
			}
			// Once in the last 8 seconds, if Creator.mydata[0] is above this score, each frame has
			// a 1 in 4 chance of adding an extra creature.
			if(lastattack==0&&_time-_tt<8){			
				if(Creator.mydata[0]>intelScore){
					if(Random.Range(0,4)==0){
					rnds=(int)(Mathf.Round(Time.timeSinceLevelLoad)+Random.Range(4,20));
					intelAlien+=1;
					intelBullet+=Random.Range(3,8);
					transform.root.SendMessage("IntelKilled",intelScore);
					lastattack=1;
					}
				}
			}
		}
		
	}
	public void SetIntelPoint(int po){
	intelScore=po;
	}
	string[] intells=new string[]{"JOHN","THE HUNT","HUNTERIOUS","JEREMY","ALBA","COOL","HANSEL","KAINE","BUNBO","KALAR","CRISTIANO","GARETH","OBAFEMI","DANIEL","SELEN","ZEYNEP","ASYA","LOVE","LOVER","THE LOVE","EXAR","TARGERYAN","LANNISTER","STARK","DEVIL","KENAN","FUAT","SUNAR","DAVId","HUSS","CAN","GAZI","VOLKAN","ISILAY","CMR","COG","COLE","ARDA","CANER","FETIH","SIMSEK","NURAS","KEREM","HIDO","EGPTY","SPAIINES","JOSE","BALZAC","KIVANC","INTELL","FROOOS","JUAN","ESCOBA","GUY","GOVANNI","UBARO","GINA","GALOP","KEVIN","CONSTER","ANGEL","FERNAN","MOTTA","GTTM","ALVES","BRAYNT","BRADY","HRV","HUN","INDIA","IRLA","IRINA","RIBER","SEESER","TEESER","ITALIUS","CAPTAIN","SOLDIER","ASEAN","ADOKET","KGAZIY","KAFKA","KUT","LEBIN","LUBER","LIEE","DLUXR","MCOR","TMAC","IVERSON","MEDEV","MEXES","MLITARY","MILAT","ROMAN","SCEZZY","RUSSIAN","MARIA","NUKOVA","IVITOVA","STIOVA","BILIKOVA","EREKOVA","SARAPOVA","LINA","IGERMAN","PAKKY","PANHANY","PERS","PHLPS","PULWAK","PLOSAF","POLLY","PRIMY","PRKERS","PRTTY","PCRAY","QAAQ","ROUUS","REUS","RERSRY","SKYHUNT","SDTNN","TNT","SAGA","SLEPPY","SLVA","SIMAR","SIRBIAN","SURRY","SVOKK","SVNN","SWETTY","SWZ","TCDENIZ","TGOY","THAII","ANKA","TOM","TONYY","TITO","TUNNY","TUROS","TWIN","WINNER","THE KING","THE DEVIL","THE BOY","THE USA","UZBAN","THE WKY","THE HSOME","THE PRI","THE ALIEN","THE MONK","IRONMAN"};
}
