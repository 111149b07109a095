/*
 * Waits for an object named BackGround, swaps each child material's shader for the one
 * ResourceSwitcher loads under the same name, hands the renderers to the map manager, then removes
 * itself.
 */
using UnityEngine;

public class CSetBackGroundShader : MonoBehaviour {

	void Start () {
	}

	public void Update () {
		SetBackGroundShader ();
	}

	private void SetBackGroundShader(){
		GameObject goBackGround = GameObject.Find("BackGround");
		// With no BackGround yet, nothing happens this frame, and Update tries again on every
		// frame until it appears.
		if(goBackGround == null){
			return;
		}
		
		//set the mobile shader
		Renderer[] renders = goBackGround.GetComponentsInChildren<Renderer>(true);
		foreach (Renderer render in renders) {
			foreach (Material mat in render.materials) {
				string shaderName = mat.shader.name;
				Shader newShader = (Shader)ResourceSwitcher.Load( shaderName,typeof(Shader));
				if (newShader != null) {
					mat.shader = newShader;	
				}else{
					Debug.LogWarning("unable to refresh shader: " + shaderName +" in material " + mat.name);
				}
			}
		}

		if (CSingletonMono<CGamePlay>.Instance != null) {
			CMapManager map = (CMapManager)(CSingletonMono<CGamePlay>.Instance.Manager (CManager.EManagerID.MI_MAP_MANAGER));
			if (map != null) {
				map.FindBackGround (renders);
			}
		}
		// Removing just this component stops the per-frame search after one full pass.
		Destroy (this);
	}
}
