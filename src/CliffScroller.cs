/*
 * Scrolls the main texture vertically on the shared material and puts the starting offset back
 * when disabled.
 */
using UnityEngine;

public class CliffScroller : MonoBehaviour {

	private Vector2 savedOffset;

	void Start () {
		savedOffset = GetComponent<Renderer> ().sharedMaterial.GetTextureOffset ("_MainTex");
	}


	void Update () {
		// The offset wraps in [0, 1) every 5 seconds; at t = 7, 1.4 wraps to 0.4, giving -0.4.
		float y = -Mathf.Repeat(Time.time * 0.2f, 1f);
		Vector2 offset = new Vector2 (savedOffset.x, y);
		GetComponent<Renderer> ().sharedMaterial.SetTextureOffset ("_MainTex", offset);
	}


	void OnDisable(){
		// The shared material is used by every renderer that shares it, so the saved offset is
		// restored here.
		GetComponent<Renderer> ().sharedMaterial.SetTextureOffset ("_MainTex", savedOffset);
	}
}
