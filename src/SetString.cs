/*
 * Sets this object's Text component to what MASTER.GET_TEXT_M gives for a key.
 */
using UnityEngine;
using UnityEngine.UI;

//マスターの文言をこのオブジェクトのTextに入れる
public class SetString : MonoBehaviour {

	public void setString(string key){
		GetComponent<Text> ().text = MASTER.GET_TEXT_M (key);
	}
}
