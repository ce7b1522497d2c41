/*
 * Splits the text on newlines at start and adds one NGUI label child per line, stacked downward so
 * the block sits roughly centered on this object.
 */
using UnityEngine;

public class UIMultiLineLabel : MonoBehaviour {
	
	public string _text;

	public int _spaceY;

	public int _fontSize;

	public Font _font;

	public Color _color;

	public UIWidget.Pivot _pivot;

	public int _depth;
	
	// Use this for initialization
	void Start () {
		string[] _lines = _text.Split ('\n');
		// Integer math halves the total height; e.g. spacing 4, size 20, three lines gives 24*3/2
		// = 36.
		Vector3 _startPosition = new Vector3 (0, (_spaceY + _fontSize) * _lines.Length / 2, 0);

		for (int i = 0; i < _lines.Length; i++) {
			UILabel _label = NGUITools.AddChild<UILabel> (this.gameObject);
			_label.pivot = _pivot;
			_label.name = "Label" + i;
			_label.trueTypeFont = _font;
			_label.text = _lines[i];
			_label.overflowMethod = UILabel.Overflow.ResizeFreely;
			
			_label.fontSize = _fontSize;
			
			// Each line steps down one pitch: 36, 12, -12 in that example.
			_label.transform.localPosition = _startPosition - new Vector3 (0, _spaceY + _fontSize, 0) * i;
			_label.color = _color;
			_label.supportEncoding = true;
			_label.depth = _depth;
		}
	}
}
