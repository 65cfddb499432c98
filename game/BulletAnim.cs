/*
 * Plays the _frames textures once on this object's material, moving one frame per Update and then
 * holding the last frame.
 */
using UnityEngine;

[System.Serializable]
public class BulletAnim : MonoBehaviour
{
    public Texture2D[] _frames;
    int _frameID;
    int _pasttime;
    void Update ()
    {
        if(_frameID < _frames.Length-1)
        {
            _pasttime ++;
            if(_pasttime > 0)
            {
                _frameID++;
                _pasttime = 0;
            }
        }

        transform.renderer.material.mainTexture = _frames[_frameID];
    }
}
