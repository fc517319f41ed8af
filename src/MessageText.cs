/*
 * Reveals a string one character every NEXT_FRAME (4) Update calls. setText without animation
 * shows the whole string and sets End at once. With animation it clears the text and sets MaxCount
 * to length * 4, and the owner must call Update each frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// テキストがアニメーションするクラス
/// </summary>
public class MessageText
{
	//文字送りの間隔
	private static int NEXT_FRAME = 4;
	public bool End { get;set;}
	UnityEngine.UI.Text m_text;
	public MessageText(UnityEngine.UI.Text _text)
	{
		m_text = _text;
	}

	Text getText()
	{
		return m_text;
	}

	/// <summary>
	/// _animがfalseの場合即時終了
	/// </summary>
	/// <param name="_mes">文字列</param>
	/// <param name="_anim">falseの場合即時終了</param>
	public void setText(string _mes,bool _anim = false)
	{
		m_mes = _mes;
		Count = 0;
		//文字送り終了
		if (!_anim) {
			End = true;
			m_text.text = _mes;
			MaxCount = 0;
		}else{
			m_text.text = string.Empty;
			End = false;
			MaxCount = _mes.Length * NEXT_FRAME;
		}
	}
	private string m_mes = "";
	public int MaxCount{ get;set; }
	public int Count{ get;set; }

	//Update
	public void Update()
	{
		if (Count < MaxCount) {
			Count++;
			if(Count == MaxCount){
				End = true;
			}
			// For "abc", MaxCount is 12: the text shows "a" at count 4 and the whole string at 12,
			// when End turns true.
			int val = Count / NEXT_FRAME;
			if (val <= m_mes.Length) {
				m_text.text = m_mes.Substring (0, val);
			}
		}
	}
	
}
