using UnityEngine;

/// <summary>
/// The exit popup, on the menu object beside main_menu, drawn over its hidden home screen in the
/// same 1280x800 layout.
/// </summary>
public class Exit_Controller : MonoBehaviour {
	float native_width=1280;
	float native_height=800;

	public Texture popup_bg;
	public GUIStyle yes;
	public GUIStyle no;
	public bool is_popup;

	public virtual void OnGUI () {
		if(!is_popup)
			return;
		GUI.depth=0;
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;

		GUI.matrix = Matrix4x4.TRS (new Vector3(0,0,0), Quaternion.identity, new Vector3 (rx,ry, 1));

		GUI.DrawTexture(new Rect(340,200,600,400),popup_bg);
		if(GUI.Button(new Rect(420,450,176,70),"",yes))
			Application.Quit();
		if(GUI.Button(new Rect(684,450,176,70),"",no)){
			is_popup = false;
			((main_menu)GetComponent(typeof(main_menu))).not_end();
		}
	}
}
