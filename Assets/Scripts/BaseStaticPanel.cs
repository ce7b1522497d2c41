/*
 * Instantiates a panel prefab from the asset bundle and tracks its text lines, the child objects
 * named Line0, Line1 and so on. AddLine takes the next child into the list, moves it to its row
 * and sets its font size, so every index reached through Init, NextLine or GetItemLabel needs such
 * a child in the prefab. The experience bar is wrapped on first request, and Destroy removes the
 * instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A framed panel of text lines, such as the data of an equipment. Lines are filled top down with
/// NextLine, or by index with GetItemLabel; a line asked for beyond the last one is added.
/// </summary>
[Serializable]
public class BaseStaticPanel
{
	[NonSerialized]
	public static string STATIC_PANEL_PREFAB_PATH = "MenusV2/Equipment/StaticPanel";

	[NonSerialized]
	public static string SINGLE_COLUMN_PANEL = "MenusV2/Equipment/SingleColumnPanel";

	[NonSerialized]
	public static string TWO_COLUMN_PANEL = "MenusV2/Equipment/TwoColumnPanel";

	[NonSerialized]
	public static string TwoLinePanel = "MenusV2/Equipment/TwoLinePanel";

	[NonSerialized]
	public static string VIEW_4_EQUIPMENT_GENERAL = "MenusV2/Equipment/EquipmentGeneralPanel";

	[NonSerialized]
	public static string VIEW_4_EQUIPMENT_RESULT = "MenusV2/Equipment/EquipmentResultPanel";

	[NonSerialized]
	public static int BASE_FONTSIZE = 30;

	[NonSerialized]
	private static int PANEL_WIDTH = 300;

	[NonSerialized]
	private static int LINE_HEIGHT = 40;

	private GameObject _panelView;

	private List<Transform> _lines;

	private int _nextLine;

	private int _fontSize;

	private ExpProgressBar _expProgressBar;

	public BaseStaticPanel(string prefabPath) : this(prefabPath, 0)
	{
	}

	public BaseStaticPanel(string prefabPath, int lineCount)
	{
		// Lines of a panel built from a prefab path always use BASE_FONTSIZE.
		CreateView(prefabPath, BASE_FONTSIZE);
		Init(lineCount);
	}

	/// <summary>
	/// A plain panel whose lines use fontSize; Init adds its lines.
	/// </summary>
	public BaseStaticPanel(int fontSize)
	{
		// No lines are added here, so the list stays empty until Init or GetItemLabel asks for
		// some.
		CreateView(STATIC_PANEL_PREFAB_PATH, fontSize);
	}

	private void CreateView(string prefabPath, int fontSize)
	{
		_panelView = (GameObject)UnityEngine.Object.Instantiate(AssetBundleDataV2.LoadAsset(prefabPath));
		_lines = new List<Transform>();
		_nextLine = 0;
		_fontSize = fontSize;
	}

	public virtual void Init(int lineCount)
	{
		while (_lines.Count < lineCount)
			AddLine();
	}

	private void AddLine()
	{
		int index = _lines.Count;
		// Transform.Find returns null for a missing child, so the next line would then throw.
		Transform line = _panelView.transform.Find("Line" + index);
		// Rows sit LINE_HEIGHT apart going down: index 2 is placed at y = -80.
		line.localPosition = new Vector3(line.localPosition.x, -index * LINE_HEIGHT, line.localPosition.z);
		((TextMesh)line.GetComponent(typeof(TextMesh))).fontSize = _fontSize;
		_lines.Add(line);
	}

	public virtual Transform NextLine()
	{
		Transform line = GetItemLabel(_nextLine);
		_nextLine++;
		return line;
	}

	public virtual Transform GetItemLabel(int index)
	{
		while (_lines.Count <= index)
			AddLine();
		return _lines[index];
	}

	public virtual Transform GetTransform()
	{
		return _panelView.transform;
	}

	public virtual int GetItemHalfWidth()
	{
		// Fixed at 150 by PANEL_WIDTH, whatever prefab the panel was made from.
		return PANEL_WIDTH / 2;
	}

	public virtual ExpProgressBar GetExpProgressBar()
	{
		if (_expProgressBar == null)
			_expProgressBar = new ExpProgressBar(_panelView.transform.Find("ExpProgressBar"));
		return _expProgressBar;
	}

	public virtual void Destroy()
	{
		UnityEngine.Object.Destroy(_panelView);
	}
}
