/*
 * Gacha result dialog. shareTwitter counts a share in SaveData and sends a plain-text Android
 * share intent naming the item in the player's language. Closing destroys the dialog and, when
 * BackHome is set, loads the home scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogGachaResult : DialogBase {

    public string Name { get; set; }

    public bool BackHome { get; set; } //trueでHomeに戻る

    public void shareTwitter()
    {
        // The share count is saved before the intent is sent, so it rises even if the share is
        // abandoned.
        SaveData.Player().TWEET_NUM++;
        SaveData.Save();

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
           AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
           AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
           intent.Call<AndroidJavaObject>("setAction", "android.intent.action.SEND");
           intent.Call<AndroidJavaObject>("setType", "text/plain");
           string title = string.Empty;
           //日本語
           if (SaveData.Player().LangType == 0)
           {
               title = "『" + Name + "』を手に入れました";
           }
           else
           {
               title = "『" + Name + "』Get!!!";
           }
           intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT",title+"#HoleMonster #ホルモン　http://market.android.com/details?id=com.example.holemon");
           currentActivity.Call("startActivity", intent);
           // Java handles are released after the activity is started.
           intent.Dispose();
           currentActivity.Dispose();
           jc.Dispose();
        
    }

    //閉じる
    public void cancel()
    {
        Destroy();
    }
    public void Destroy()
    {
        Destroy(this.gameObject);
        // Destroy takes effect at the end of the frame, so the transition below still runs.
        if (this.BackHome)
        {
            Texture back = Resources.Load<Texture>("title/title_00");
            LoadTransition.Load("home", 0.5f, back, Color.white, 0);
        }
    }
}
