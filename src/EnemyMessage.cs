/*
 * Copies Message into the linked Text component every frame, so a new Message shows on the next
 * Update.
 */
using UnityEngine;

public class EnemyMessage : MonoBehaviour
{
	public string Message { get; set; }
	public int Count { get; set; }
	public GameObject Text;

	/*
	*	スタート
	*/
	void Start()
	{
	}

	/*
	*	更新
	*/
	void Update()
	{
		UnityEngine.UI.Text _txt =  Text.GetComponent<UnityEngine.UI.Text>();
		_txt.text = this.Message;
	}
}
