/*
 * Raises the attached light's intensity by 0.001 each frame until it reaches 0.6.
 */
using UnityEngine;

[System.Serializable]
public class SunLight : MonoBehaviour
{
	public SunLight()
	{
	}

	public virtual void Update()
	{
		if (base.light.intensity >= 0.6f)
		{
			return;
		}
		base.light.intensity += 0.001f;
	}
}
