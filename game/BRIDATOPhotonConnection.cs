/*
 * After SetJoinGame arms a random delay, Update waits it out, then GameStarted notifies the camera
 * and spawns a hunter and a view object under mController before this object destroys itself.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using Component = UnityEngine.Component;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

[Serializable]
public class BRIDATOPhotonConnection : MonoBehaviour
{
	public float Duration;
	public float Timeout;
	protected bool _isDestroying;
	public GameObject mController;
	public GameObject cCamera;
	public GameObject iHunter;
	public GameObject viewIns;
	protected int infoState;
	protected int playerState;
	protected string[] match;
	protected int gameState;
	protected int waittime;

	public BRIDATOPhotonConnection() : base()
	{
		Duration = 5f;
		Timeout = 600f;
		match = new string[4];
	}

	public virtual void Update()
	{
		// The delay counts from level load, not from SetJoinGame, so a late call fires on the next
		// frame; setting state 12 stops it repeating.
		if (gameState == 11 && Mathf.Round(Time.timeSinceLevelLoad) > (float)waittime) {
			gameState = 12;
			GameStarted();
		}
	}

	public virtual void GameStarted()
	{
		cCamera.SendMessage("Created");
		CreatePlayer(0);
	}
	
	private void CreatePlayer( int type )
	{
		Vector3 v = new Vector3(0,0,0);
		GameObject iHunt = (GameObject)Instantiate(iHunter);
		iHunt.transform.parent = mController.transform;
		try {
			GameObject vIns = (GameObject)Instantiate(viewIns, v , Quaternion.identity);
			vIns.transform.parent = mController.transform;
			vIns.gameObject.AddComponent("Intelligence");
			mController.SendMessage("AlienCreatable");
			Destroy(gameObject);
		}
		catch(Exception){}
	}

	public virtual void SetJoinGame()
	{
		gameState = 11;
		// Integer Random.Range excludes the upper bound, giving 1 to 3 seconds.
		waittime = Random.Range(1, 4);
	}
}
