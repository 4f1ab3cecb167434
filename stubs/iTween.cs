// Stand-in for iTween, a tweening plug-in for Unity: no animation runs here, and ScaleFrom ends on the
// object's own scale, so it leaves the object as it is.
using System.Collections;
using UnityEngine;

public class iTween {
	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ScaleFrom (GameObject target, Hashtable args) {
	}
}
