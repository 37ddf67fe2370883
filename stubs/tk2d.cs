// A stand-in for 2D Toolkit's sprite and animator, not the toolkit itself: they draw nothing and
// keep the sprite and clip last set where the host can read them.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1);
	public string spriteName;

	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string clipName;
	public float ClipFps;

	public void Play(string name) { clipName = name; }
}
