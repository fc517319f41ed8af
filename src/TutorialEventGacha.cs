/*
 * Scripts a tutorial scene as a queue of event commands. Awake sets character sprites on child
 * Images, and Start appends view toggles, two-language messages, tap waits and a name dialog.
 * eventWaitUnLock stores the typed name and appends the closing lines. Each add* helper builds one
 * EventCommand, initialises it with a child found by name where needed, and appends it with
 * EC().Add, so commands are queued in call order. Update calls FixedUpdate and check() each frame
 * and deactivates the object once check() returns true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialEventGacha : HMEventScript
{

    public TutorialEventGacha()
    {
       
    }

    public void Awake()
    {

        // Only direct children are visited, so a matching name deeper in the hierarchy is ignored.
        foreach (Transform t in this.gameObject.transform)
        {

            Image p = null;
            switch (t.name)
            {
                case "Character":
                    p = t.GetComponent<Image>();
                    // Only the "Character" case tests for a missing Image; the other two cases
                    // assign the sprite directly.
                    if (p)
                    {
                        p.sprite = GetCharacterTexture(1);
                    }
                    break;
                case "Character2":
                    p = t.GetComponent<Image>();
                    p.sprite = GetCharacterTexture(1);
                    break;
                case "Character222":
                    p = t.GetComponent<Image>();
                    p.sprite = GetCharacterTexture(2);
                    break;
            }
        }
    }

    public void Start()
    {
        addView("Character", false);
        addView("Window", false);
        addView("Character2", true);
        addView("Cinema", false);
        addView("Fade", false);
        addView("Window", true);
        addView("NameDialog", false);

        addMessage("・・・はぁ・・・はぁ","・・・hu・・・hu");
        addTapWait();
        addMessage("もっともっと強くならないと。。。", "If it does not become more and more strongly");
        addTapWait();
        addMessage("妖精さんこれからもチカラを貸して貰えないかな！", "Fairy wonder if not lend me even force now");
        addTapWait();
        addMessage("あれ？そういえば名前を聞いてなかったね", "Oops!I had not heard the name Speaking");
        addTapWait();
        // addEventWait follows the dialog's show command; eventWaitUnLock, which calls next()
        // after reading the name, pairs with it.
        addView("NameDialog", true);
        addEventWait();
        addView("NameDialog", false);
    }

    public void addCinemaMessage(string _mes)
    {
        EventCommandCinemaMessage ecm = new EventCommandCinemaMessage();

        // init runs for every child named "Cinema"; if none exists, the command is still added
        // without init.
        foreach (Transform t in this.gameObject.transform)
        {
            if (t.name == "Cinema")
            {
                ecm.init(t.gameObject, _mes);
            }
        }

        EC().Add(ecm);
    }
	public void addView(string _name,bool _show)
	{
		EventCommandView wc=new EventCommandView();
		
		foreach(Transform t in this.gameObject.transform)
		{
			if(t.name==_name)
			{
				wc.init(t.gameObject,_show);			
			}
		}
		
		EC().Add(wc);
	}
	public void addWait(int _wait)
	{
		EventCommandWait wc=new EventCommandWait();
		wc.init(_wait);					
		EC().Add(wc);
	}	
	public void addTapWait()
	{
		EventCommandTapWait wc=new EventCommandTapWait();
		wc.init();					
		EC().Add(wc);
	}	
	public void addEventWait()
	{
		EventCommandEventWait wc=new EventCommandEventWait();
		wc.init();					
		EC().Add(wc);
	}	
	public void addMessage(string _mes,string _mes2 = "")
	{
		EventCommandMessage ec=new EventCommandMessage();
		foreach(Transform t in this.gameObject.transform)
		{
			if(t.name=="Window")
			{
				// LangType 0 picks the first text; any other value picks _mes2, which takes its
				// default when the caller omits it.
				if(SaveData.Player().LangType == 0){
					ec.init(t.gameObject,_mes);
				}else{
					ec.init(t.gameObject,_mes2);
				}
			}
		}
		EC().Add(ec);
	}
	public void addChgScene(string _scene_file)
	{
		EventCommandScene wc=new EventCommandScene();
		wc.init(_scene_file);			
		EC().Add(wc);
	}
	public void addEnd()
	{
		EventCommandEnd wc=new EventCommandEnd();
		wc.init();			
		EC().Add(wc);
	}
	public void Update()
	{
		FixedUpdate();
		if(check())
		{
			this.gameObject.SetActive(false);
		}
	}

    public void eventWaitUnLock(GameObject _this)
    {

        //名前欄
        InputField ipf = _this.GetComponent<InputField>();
        // The name is saved before next() and before the greeting is built, so the greeting reads
        // the new name.
        SaveData.Player().Name = ipf.text;
        Debug.Log("input text:" + ipf.text);
        next();


        // These lines are appended after everything Start queued, so they follow the step that
        // hides NameDialog.
        addMessage(SaveData.Player().Name + "さん!!",SaveData.Player().Name + "!!");
        addTapWait();
        addMessage("あなたと一緒なら魔王にだって勝てると思うんだ！", "I do think that the win is Even in if with you Maou!");
        addTapWait();
        addMessage("あんなヤツさっさと倒してこよ！","Quickly to defeat it!");
        addTapWait();

    }
}
