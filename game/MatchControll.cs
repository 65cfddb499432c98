/*
 * Once the rounded whole-second clock shows more than 5 seconds since Start, checks this object's
 * TextMesh. Empty text loads LoginScene; otherwise state becomes 1 and the check stops.
 */
using UnityEngine;
using System;
[System.Serializable]
public class MatchControll : MonoBehaviour {
   
   TextMesh myTextMesh;
   
   int _ctime;
   int state=0;
   public void Start () {
      _ctime =(int) Mathf.Round(Time.realtimeSinceStartup);
      myTextMesh = (TextMesh)transform.GetComponent(typeof(TextMesh));
   }
     
    public void Update () {
        int _dt =(int) (Mathf.Round(Time.realtimeSinceStartup)-_ctime);
        
        if(state==0 && _dt>5){
         if(myTextMesh.text ==null  || myTextMesh.text.Length ==0 || myTextMesh.text.Equals(""))
         Application.LoadLevel("LoginScene");
        else
          state=1;
        
        }
    }
    
   public void Main(){}
}
