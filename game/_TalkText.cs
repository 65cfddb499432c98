using UnityEngine;

/// <summary>
/// The words of the guide's balloon, on its talking/text: one line for each step of the guide.
/// </summary>
[System.Serializable]
public class _TalkText : MonoBehaviour
{
	private string[] talks = new string[] { "Build a building in the shop.", "Buy a gun.", "Buy bullets.", "Start a duel." };

	public virtual void _SetText(int step)
	{
		((TextMesh)GetComponent(typeof(TextMesh))).text = talks[step];
	}
}
