/*
 * Renders a mask camera into a screen-sized render texture and binds it to this renderer's
 * material as _MaskTex. Start creates the texture and calls OnDraw, which finds the MaskCamera
 * child of the HUDCamera-tagged object and points it at the texture. Update repeats OnDraw about
 * once a second and rebinds the texture each frame.
 */
using UnityEngine;
using System.Collections;

public class MonoCutHoles : MonoBehaviour
{
	public Camera LightCam;	

	RenderTexture _lightTex;
	float _rsTime = 1;
	
	public void Start()
	{
		_rsTime = 1.0f;
		
		_lightTex = new RenderTexture(Screen.width, Screen.height, 16, RenderTextureFormat.ARGB32);  
		_lightTex.name = "LightTexture";    
		_lightTex.Create();  
		
		OnDraw();  
	}
	
	void OnDraw()  
	{  
		//这样做，如果遮罩为空的也能新建一张屏幕贴图并开启shader
		LightCam = GameObject.FindWithTag("HUDCamera").transform.Find("MaskCamera").GetComponent<Camera>();
		LightCam.enabled = true;   
		
		LightCam.targetTexture = _lightTex;    
		renderer.material.SetTexture ("_MaskTex", _lightTex);  
 
	}
	
	IEnumerator FadeIter()//淡出
	{
		Color clr = LightCam.backgroundColor;
		clr.a = 1;
		LightCam.backgroundColor = clr;
		float delta = 0.05f;
		// Alpha drops by 0.05 each frame starting from 1, so about 19 frames pass before it is
		// snapped to 0.
		while (clr.a - delta > 0)
		{
			clr.a -= delta; 
			LightCam.backgroundColor = clr;
			yield return null;
		}
		clr.a = 0;
		LightCam.backgroundColor = clr;
		yield break;
	}
	
	public void Update () 
	{
		_rsTime -= Time.deltaTime;
		if (_rsTime <= 0)
		{
			_rsTime = 1;
			OnDraw();
		}
		
		renderer.material.SetTexture ("_MaskTex", _lightTex);  
	}
	
	public void OnDestroy()
	{
		if(LightCam != null)
			LightCam.enabled = false;
		
		_lightTex.Release();
	}
}
