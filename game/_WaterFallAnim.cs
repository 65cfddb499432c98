/*
 * Loops a texture sequence on this object's material after a random start delay, pausing between
 * passes; SetSequences loads thirteen frames from Resources by type.
 */
using UnityEngine;
[System.Serializable]
public class _WaterFallAnim : MonoBehaviour{

    public Texture[] _sequences;
    int _seqId;
    int _waittime;

    public int _time_loop;
    int _starttime;
    bool _isLoop;

    void Start ()
    {
        _isLoop = true;
        // Each instance waits 0 to 199 updates before its first frame is shown.
        _starttime = Random.Range(0,200);
	}

	void Update ()
    {
        if(_isLoop)
        {
            if(_starttime < 0)
            {
            _waittime ++;
            if(_waittime > _time_loop)
            {
                if(_seqId < _sequences.Length-1)
                {
                _seqId++;
                _waittime = 0;
                }else{
                    _seqId = 0;
                    // Frame 0 then stays shown for 181 + _time_loop updates before the sequence
                    // restarts.
                    _waittime = -180;
                }
            }

            transform.renderer.material.mainTexture = _sequences[_seqId];
            }else _starttime--;
        }
    }

    public void _SetLoop(bool _loop)
    {
        _isLoop = _loop;
    }
    public void SetSequences(int type)
    {
        _sequences = new Texture[13];

        for(int i=0;i<_sequences.Length;i++)
        {
            _sequences[i] = (Texture)Resources.Load("sources/draw/"+type+"/"+i);
        }
    }
}
