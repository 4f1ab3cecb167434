// Stand-in for LeanTween, a tweening plug-in for Unity: no animation runs here, a tween puts its end value at once.
using UnityEngine;

public class LTDescr {
	public LTDescr setLoopClamp () {
		return this;
	}
	public LTDescr setLoopPingPong () {
		return this;
	}
}

public class LeanTween {
	public static LTDescr scale (GameObject gameObject, Vector3 to, float time) {
		gameObject.transform.localScale = to;
		return new LTDescr ();
	}

	public static LTDescr moveLocalX (GameObject gameObject, float to, float time) {
		var p = gameObject.transform.position;
		gameObject.transform.position = new Vector3 (to, p.y, p.z);
		return new LTDescr ();
	}

	public static void cancel (GameObject gameObject) {
	}
}
