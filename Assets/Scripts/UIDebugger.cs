/*
 * A debug overlay that works only when GlobalVars.IsSignatureLogEnabled is set. Four or more
 * touches open the on-screen keyboard, pre-filled with the last code. When input is done, the text
 * is sent to the server as a GM talk packet, and a few exact codes also call local game logic.
 * OnGUI shows counts of loaded objects and the managed heap size, refreshed on a countdown of
 * about one second.
 */
using UnityEngine;

[System.Serializable]
public class UIDebugger : MonoBehaviour {

public UIDebugger() => _cheatCode = string.Empty;

private iPhoneKeyboard _keyboard;
private string _cheatCode;
//low memory debug info
private int _all = 0;
private int _tex = 0 ;
private int _aud = 0;
private int _meh = 0;
private int _mat = 0;
private int _gbj = 0;
private int _com = 0;
private int _mem = 0;

private float _timeLeft = 0;

public virtual void Start(){

}

public virtual void Update (){
			if(!GlobalVars.IsSignatureLogEnabled)
				return;

			// Open is called again on every frame that four touches are held, each time with the
			// current text.
			if(Input.touchCount >= 4)
			{
				_keyboard = iPhoneKeyboard.Open( _cheatCode, iPhoneKeyboardType.Default, false );
			}

			// The keyboard's text is copied each frame while it is open, so _cheatCode keeps the
			// last input for the next time it opens.
			if ( _keyboard != null && _keyboard.active ){
				_cheatCode = _keyboard.text;
			}

			if ( _keyboard != null && _keyboard.done ){
				_keyboard = null;
				GMTalkPacket _GMPacket = new GMTalkPacket(_cheatCode);
				// The packet is sent for every code. The string checks below add local effects for
				// only a few codes.
				MonoNetworkManagerV2.GetInstance().SendPack(_GMPacket);
				// This code ends the level only when a GameObject named "BasicLevel" exists in the
				// scene.
				if(_cheatCode == "FL" && GameObject.Find("BasicLevel"))
				{
					MonoBasicLevel.levelManager.EndLevel(true);
				}
				else if(_cheatCode == "CON")
					SPGeneralLogic.UseCondition(true);
				else if(_cheatCode == "COFF")
					SPGeneralLogic.UseCondition(false);
				else if(_cheatCode == "MINI")
					MapMiniGameGeneralLogic.ResetPlayTimes();
				else if(_cheatCode == "UNSEENEXT")
					StoryGeneralLogic.LoadStoryData();

			}
	}

public virtual void OnGUI () {
		if(!GlobalVars.IsSignatureLogEnabled) return;
			// The overlay also needs the HD flag, while Update needs only the signature-log flag.
			if(!GlobalVars.IsHdEnabled) return;
		_timeLeft -= Time.deltaTime;
		// _timeLeft starts at 0, so the first call goes negative and fills the counts at once.
		// Each later refresh resets the countdown to 1.
		if (!(_timeLeft >= 0)) {
			//time control
			_timeLeft = 1;
			_all = Resources.FindObjectsOfTypeAll( typeof(UnityEngine.Object) ).Length ;
			_tex = Resources.FindObjectsOfTypeAll( typeof(Texture) ).Length;
			_aud = Resources.FindObjectsOfTypeAll( typeof(AudioClip ) ).Length;
			_meh = Resources.FindObjectsOfTypeAll( typeof(Mesh) ).Length;
			_mat = Resources.FindObjectsOfTypeAll( typeof(Material) ).Length;
			_gbj = Resources.FindObjectsOfTypeAll( typeof(GameObject) ).Length;
			_com = Resources.FindObjectsOfTypeAll( typeof(Component) ).Length;
			// Passing true forces a collection before the heap is measured, so the figure excludes
			// garbage. The value is divided down to KB.
			_mem = (int)(System.GC.GetTotalMemory(true) / 1024);
			}
		GUILayout.Label ("All " + _all);
		GUILayout.Label ("Textures " + _tex);
		GUILayout.Label ("AudioClips " + _aud);
		GUILayout.Label ("Meshes " + _meh);
		GUILayout.Label ("Materials " + _mat);
		GUILayout.Label ("GameObjects " + _gbj);
		GUILayout.Label ("Components " + _com);
		GUILayout.Label ("Total Mem " + _mem);
	}

public virtual void PrintAllTextureLoaded () {
		Object[] textures = Resources.FindObjectsOfTypeAll( typeof(Texture) );
		var i = 0;
		while (i < textures.Length) {
            Texture temp = textures[i] as Texture;
            // Only textures at least 128 in both dimensions are logged: 256x256 is listed, 256x64
            // is skipped.
            if (temp.width >= 128 && temp.height >= 128)
            {
                SuperDebug.Log(0, (textures[i] as Texture).name + ":" + temp.width + "," + temp.height);
            }
			i++;
		}
		SuperDebug.Log(0, "*********************************");
	}

public virtual void PrintAllMaterialLoaded () {
		Object[] materials = Resources.FindObjectsOfTypeAll( typeof(Material) );
		for( var i = 0 ; i < materials.Length ; i++ )
		{
			SuperDebug.Log(0, (materials[i] as Material).name);
		}
		SuperDebug.Log(0, "*********************************");
		}

public virtual void PrintAllGameObjectLoaded () {
		Object[] gameObjects = Resources.FindObjectsOfTypeAll (typeof(GameObject));
		for( var i = 0 ; i < gameObjects.Length ; i++ )
		{
			SuperDebug.Log(0, (gameObjects[i] as GameObject).name);
		}
		SuperDebug.Log(0, "*********************************");
	}


}
