// Stand-in for 2D Toolkit (tk2d), the sprite and UI plug-in for Unity, which can't be had here: the members
// that the game calls. Nothing is drawn; the host clicks a button through Click.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour {
	public event System.Action OnClick;

	// A touch reaches the button only while its object is active and its Collider, if it has one, is enabled.
	public void Click () {
		var collider = GetComponent<Collider> ();
		if (gameObject.activeInHierarchy && (collider == null || collider.enabled) && OnClick != null) OnClick ();
	}
}

public class tk2dTextMesh : MonoBehaviour {
	public string text;
	public void Commit () {
	}
}

public class tk2dSpriteDefinition {
	public string name;
}

public class tk2dSprite : MonoBehaviour {
	public Color color = new Color (1, 1, 1, 1);
	public tk2dSpriteDefinition CurrentSprite { get; private set; } = new tk2dSpriteDefinition ();

	public void SetSprite (string name) {
		CurrentSprite = new tk2dSpriteDefinition { name = name };
	}
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public string clip;
	public void Play (string clip) {
		this.clip = clip;
	}
}
