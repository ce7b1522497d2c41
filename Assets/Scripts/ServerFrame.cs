/*
 * Shows one game server as a row with a choose button, and switches the game to that server. The
 * constructor fills the row from a ServerItem and wires the button to ChooseServer. ChooseServer
 * applies the choice at once for a recommended server or the current one, and otherwise opens a
 * confirm dialog whose confirm callback is ApplyServerChoice. ApplyServerChoice moves the game to
 * the chosen server, logs out and sets a hint on the bind dialog when a bound account changes
 * server, and finally closes the whole server page, which destroys every row including this one.
 */
using UnityEngine;
using System;
using Combat;
using CompilerGenerated;


[System.Serializable]
public class ServerFrame : SimpleRectButtonBase, IPlayerRef
{
	private GameObject _frameView;
	private int _iconImageID;

	private ServerItem _serverBase;
	
	private GeneralShortFunctionButton _chooseButton;
	
	private static int TEXT_TITLE = 10362;
	private static int TEXT_BUTTON = 10363;
	private static int TEXT_CONNECT = 10364;
	private static int TEXT_LOAD = 10365;
	private static int TEXT_CURRENT = 10366;
	private static int TEXT_NEW = 10367;
	
	private static int WIDTH_OF_FRAME = 138;
	private static int HEIGHT_OF_FRAME = 160;
	
	private static int FRAME_HEIGHT = 135;

	/// <summary>
	/// Builds the entry of one server: its title and number, whether it is the current or a
	/// recommended server, and the button that chooses it.
	/// </summary>
	public ServerFrame(ServerItem server) : base(null, null, WIDTH_OF_FRAME, HEIGHT_OF_FRAME)
	{
		_serverBase = server;
		_frameView = UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Other/ServerFrame")) as GameObject;
		_frameView.name = GetName();
		SetAdminIcon();
		CommonMenuUIData.SetTextWithFont(_frameView.transform.Find("TitleText"), LocalizationGeneralLogicData.GetText(TEXT_TITLE) + " " + _serverBase.GetServerId(), CommonMenuUIData.ColorOrange, true);
		// The current server is marked as such, a recommended one as new; others show the load.
		int stateTextId = _serverBase.GetServerId() == ServerGeneralLogic.GetCurrentServerId() ? TEXT_CURRENT : (_serverBase.IsDefault() ? TEXT_NEW : TEXT_LOAD);
		// stateTextId tests for the current server first, so a server that is both current and
		// recommended shows TEXT_CURRENT.
		CommonMenuUIData.SetTextById(_frameView.transform.Find("StateText"), stateTextId, CommonMenuUIData.ColorGrayMedium, true);
		_chooseButton = new GeneralShortFunctionButton(_frameView.transform.Find("ChooseButton"), new ButtonCallback(ChooseServer));
		CommonMenuUIData.SetTextById(_frameView.transform.Find("ChooseButton/ButtonText"), TEXT_BUTTON, CommonMenuUIData.ColorWhite, true);
		SetButtons(_frameView.transform, _frameView.transform);
	}
	
	/// <summary>
	/// Loads the admin texture on every call, unlike NotificationFrame, which caches it, and maps
	/// it onto the Icon's four vertices.
	/// </summary>
	public void SetAdminIcon()
	{		
		(_frameView.transform.Find ("Icon")).renderer.material.mainTexture = AssetBundleDataV2.LoadAsset ("MenusV2/Friend/AdminIcon") as Texture2D;
		
		Vector2[] targeUV = new Vector2[4];
		targeUV[0]=new Vector2(0,0);
		targeUV[1]=new Vector2(1,1);
		targeUV[2]=new Vector2(1,0);
		targeUV[3]=new Vector2(0,1);
		(((MeshFilter)(_frameView.transform.Find("Icon")).GetComponent (typeof(MeshFilter)))).mesh.uv =targeUV;
	}
	
	/// <summary>
	/// Left empty: a tap on the row body does nothing, and only the choose button acts.
	/// </summary>
	public override void OnClick()
	{
	}
	
	public override void PlayClickSound ()
	{
		if (GameObject.FindWithTag ("MainMenuTab"))
			GameObject.FindWithTag ("MainMenuTab").GetComponent<MonoMainMenuTab> ().GetUIAudioManager ().PlaySound(AudioData.ReservedIdB);
	}

	public override void ProcessInput()
	{
		// These are the same four dialog tags the page's Update checks; while any of them is open,
		// neither the row nor its button reacts.
		if (GameObject.FindWithTag ("ConnectionDialog") != null || 
			GameObject.FindWithTag ("ErrorDialog") != null  || 
			GameObject.FindWithTag ("ExceptionAlertDialog") != null ||
			GameObject.FindWithTag("GeneralDoubleButtonDialog") != null)
			return;
		
		
		base.ProcessInput();

		if (_chooseButton != null)
			_chooseButton.ProcessInput();

	}
	
	public void DestroyView()
	{
		
		UnityEngine.Object.Destroy (_frameView);
	}
	

	
	public string GetName ()
	{
		// The server id as text is the name the page's Init looks up to skip servers already
		// shown.
		return string.Empty + this._serverBase.GetServerId();
	}
	
	public Transform GetTransform ()
	{
		return _frameView.transform;
	}

	public int GetId()
	{
		return FRAME_HEIGHT;
	}
	
	protected override void ShowPressedVisual()
	{
	}
	
	protected override void ShowReleasedVisual()
	{
	}
	
	public void ChooseServer ()
	{
		// A recommended server, or the one already in use, needs no confirmation.
		if (_serverBase.IsDefault() || _serverBase.GetServerId() == ServerGeneralLogic.GetCurrentServerId())
		{
			ApplyServerChoice();
			return;
		}
		
		// The dialog is found by the name set below, so a second tap while it is open makes no
		// second dialog.
		if (GameObject.Find ("ConfirmChooseServerDialog") == null)
		{
			GameObject ConfirmDialog = UnityEngine.Object.Instantiate (AssetBundleDataV2.LoadAsset ("MenusV2/General/GeneralDoubleButtonDialog") as GameObject) as GameObject;
			ConfirmDialog.GetComponent<MonoGeneralDoubleButtonDialog>().Init(
				10368,
				10369,
				0,0,
				TEXT_CONNECT,
				10040,
				new ButtonCallback(ApplyServerChoice));
			ConfirmDialog.name = "ConfirmChooseServerDialog";
			
			float IniPosZ = -2.1f;
			Vector3 TempPos = ConfirmDialog.transform.position;
			// Only z changes, to -2.1; x and y stay where the prefab put them.
			ConfirmDialog.transform.position = (TempPos = new Vector3(TempPos.x, TempPos.y, IniPosZ));
			
		}

	}
	
	public void ApplyServerChoice()
	{
		// NeedReBind is fixed before ReturnToServer runs, so it compares against the server in use
		// when the choice was made. If the account is bound on server 3 and server 5 is chosen,
		// the game switches and rebinds. If the account is unbound, it only switches. If it is
		// bound and server 3 is chosen again, it does neither, and the page just closes.
		bool NeedReBind = false;
		
		if (ServerGeneralLogic.IsBound () && _serverBase.GetServerId() != ServerGeneralLogic.GetCurrentServerId())
			NeedReBind = true;
		else
			NeedReBind = false;
		
		if (!ServerGeneralLogic.IsBound () || _serverBase.GetServerId() != ServerGeneralLogic.GetCurrentServerId())
		{
			
			GeneralLogicManagerV2.ReturnToServer(_serverBase.GetServerId());

			if (GameObject.Find ("IndexLoading"))
				GameObject.Find ("IndexLoading").GetComponent<MonoTheIndex> ().RefreshButton();
		}
				
		if (NeedReBind)
		{
			TheBaseAccountManager.GetInstance().Logout();
			
			// The 2144 bind dialog takes precedence; the other bind dialog gets the hint only when
			// the 2144 one is absent.
			if (GameObject.FindWithTag ("2144BindAccountDialog") != null)
				GameObject.FindWithTag ("2144BindAccountDialog").GetComponent<Mono2144BindAccountDialog> ().SetChangeServerHint ();
			else if (GameObject.FindWithTag ("BindAccountDialog") != null)
				GameObject.FindWithTag ("BindAccountDialog").GetComponent<MonoBindAccountDialog> ().SetChangeServerHint ();
		}
		
		// Runs in every case, so the page closes even when nothing changed.
		if (GameObject.FindWithTag ("ServerBoxPageManager"))
			GameObject.FindWithTag ("ServerBoxPageManager").GetComponent <MonoServerBoxPageManager>().Destroy();
	}	
}
