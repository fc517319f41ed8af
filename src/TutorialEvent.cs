/*
 * Builds scripted tutorial scenes as queues of event commands in Start and steps them every frame.
 * The opening story plays a typed cinema text, then a dialogue with character swaps, a shake, a
 * reward prefab and a scene change. The ATB and battle explanations hide their own object once the
 * queue is empty. The ATB one also reveals the enemy and saves an event flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialEvent : EventScriptBase
{
	// Use this for initialization
	public void Start ()
	{
		// The views up to the first blocking command all run in one pass. These hides, the cinema
		// text and the wait below therefore start together.
		addView ("Character", false);
		addView ("Window", false);
		addView ("Character2", false);
		addView ("Item", false);


		if(SaveData.Player().LangType == 0){
			addCinemaMessage ("はるかかなたのセカイにおいて・・・\n" +
			                  "ながくつづいていた 平和が終わりをつげた。\n" +
			                  "突如、世界に大きな穴が開き、\n" +
			                  "魔王率いるモンスター軍が現れた。\n\n" +
			                  "人々は魔王に対抗するべく\n" +
			                  "武器や防具を集め立ち上がった！\n\n" +
			                  "しかし　それに気づいた魔王は、\n" +
			                  "世界にあるありとあらゆる武器、防具を\n" +
			                  "石板に封印してしまったのである。\n" +
			                  "人々はモンスターに対抗する手段を無くし、\n" +
			                  "魔王軍の支配は広がっていった。\n" +
			                  "そんな中、唯一石板を解読出来る妖精たちは\n"+
			                  "世界の危機を感じ、\n" +
			                  "勇者を見つける為飛び立ったのである");

		}else{
			addCinemaMessage ("It was coming to \n" +
			                  " an end peace in far-off world. \n" +
			                  " Suddenly a large hole appeared in the world,\n" +
			                  " Maou led monster has occurred, \n" +
			                  " \n" +
			                  " people stood gathered \n" +
			                  " weapons and armor in order to counter the Maou! \n" +
			                  " \n" +
			                  " However devil you noticed it, every weapon in the \n" +
			                  " the world, is the got sealed armor to the slate. \n" +
			                  " people without the means to counter the monster, the rule of \n" +
			                  " Maou army went spread. in " +
			                  "n such,\n" +
			                  " fairy who can decrypt \n"+
			                  "the only slate felt the crisis of the world,\n" +
			                  " is the flew order to find the \n" +
			                  " hero");
		}

		// The cinema text does not block, so this wait alone keeps the story on screen while it
		// types: 1080 queue steps.
		addWait (60 * 18);
		addView ("Fade", false);
		addView ("Character2", false);
		addView ("Character", true);
		addView ("Cinema", false);
		addView ("Window", true);

		// Each message blocks until it is fully typed, so the tap wait after it only starts
		// listening then, and taps during typing are ignored.
		addMessage ("・・・はぁ・・・はぁ","・・・Hu・・・hu");

		addTapWait ();
		
		
		// The shake does not block, so it runs alongside the message that follows.
		addShake ("Character");
		addMessage ("・・・っ！あ、妖精さん！！","Tsu! Oh, fairy! !");
		
		addTapWait ();
		addMessage ("モンスターが突然あらわれて・・・","Monster appeared suddenly ...");
		addTapWait ();
		addMessage ("妖精さんならこの石板のチカラを使えるんでしょ？","You, will do use the Litgraph");
		// This view runs only after the message before it has finished typing, because that
		// message blocks the queue.
		addView("Item",true);
		addTapWait ();
		addMessage ("私にモンスターと戦えるチカラをください","I want the power to defeat the monster");
		
		addTapWait ();
		
		
		addMessage ("は、はやく！！","Hurry up!");
		
		addView("Item",false);
		addTapWait ();
		
		
		// Opens the gacha prefab with its Button children hidden, then holds the queue for 200
		// steps.
		addPrefab ("gacha_scene");
		
		addWait (200);
		
		
		addView ("Character", false);
		addView ("Character2", true);
		
		
		// For any LangType other than 0 the text is empty, so MaxCount is 0 and the command ends
		// on its first update.
		addMessage ("・・！！！", string.Empty);
		
		addTapWait ();
		addMessage ("・・これが、封印された武器！！！","... This is the sealed weapon of power! ! !");
		addTapWait ();

		addMessage ("これなら、モンスターを倒せるかもしれない","And if so, beat the monsters!");
		addTapWait ();
		
		
		addMessage ("！？・・妖精さん下がって！！","!?..Fairy get down!!");
		
		addTapWait ();


		addChgScene ("tuto_scene");
	}
	
	// Update is called once per frame
	public void Update ()
	{
		// The queue advances here every frame and again on each physics step where Unity calls
		// FixedUpdate itself, so wait counts cover both kinds of step.
		FixedUpdate ();
	}
}

public class TutorialEventAtb : EventScriptBase
{
	public GameObject m_enemy;
	// Use this for initialization
	public void Awake(){
		foreach (Transform comp in gameObject.transform) {
			switch(comp.name){
			case "Character":
				Image img = comp.GetComponent<Image>();
					if(img){
					// Unlike the base Awake, Character gets texture index 1 here.
					img.sprite =  GetCharacterTexture(1);
					}
				break;
			case "Character2":
				Image img2 = comp.GetComponent<Image>();
				img2.sprite = GetCharacterTexture(1);
				break;
			case "Character222":
				Image img3 = comp.GetComponent<Image>();
				img3.sprite = GetCharacterTexture(2);
				break;
			}
		}

	}
	// Use this for initialization
	public void Start ()
	{
		// Character is hidden and shown again in the same pass, so it ends up visible.
		addView ("Character", false);
		addView ("Window", false);
		addView ("Cinema", false);
		addView ("Fade", false);
		
		addView ("Window", true);
		addView ("Character", true);
		addView ("Icon", false);
		addView ("minichara", false);
		addMessage ("あれ？今までとバトル方法が違うみたい・・","I will now do description of ATB Battle!");
		addTapWait ();
		
		addMessage ("【強敵】と戦うには、このバトルシステムで戦わないとダメみたいね","The only way to defeat the formidable enemy");
		
		addTapWait ();
		
		
		addView ("Icon", true);
		addMessage ("装備している武器のアイコンをタップしてから","First, by tapping the weapon icon...");

		addTapWait ();

		addView ("minichara", true);
		addView ("Icon", false);
		
		addMessage ("私のアイコンをタップで攻撃できるわ","And you my icon can attack in the tap");
		
		addTapWait ();
		addView("minichara", false);
		addMessage ("複数を選択するとより強い攻撃ができるから、うまく使ってね","You can stronger attack If you select more than one");
		
		addTapWait ();
		
		addMessage ("ＨＰが０になったら装備が破壊されるから注意して！","Be careful!the equipment When the HP becomes 0 is destroyed");
		addTapWait ();
		addMessage ("こいつを倒せれば、いいアイテムが手に入るはず！","If it is possible to defeat , we can get a good item");
		
		addTapWait ();
		// The flag is added and saved while the queue is being built, before any of the dialogue
		// has played.
		SaveData.Player ().EventFlg.Add ("tutorial_atb2");
		SaveData.Save ();
	}
	
	// Update is called once per frame
	public void Update ()
	{
		FixedUpdate ();
		// Once every command has finished, the tutorial hides itself and activates the enemy.
		if (check ()) {
			
			gameObject.SetActive(false);
			m_enemy.SetActive(true);
		}
	}
}

public class TutorialEventBattle : EventScriptBase
{
	public void Awake(){
		foreach (Transform comp in gameObject.transform) {
			switch(comp.name){
			case "Character":
				Image img = comp.GetComponent<Image>();
				if(img){
					img.sprite =  GetCharacterTexture(1);
				}
				break;
			case "Character2":
				Image img2 = comp.GetComponent<Image>();
				img2.sprite = GetCharacterTexture(1);
				break;
			case "Character222":
				Image img3 = comp.GetComponent<Image>();
				img3.sprite = GetCharacterTexture(2);
				break;
			}
		}
		
	}
	// Use this for initialization
	public void Start ()
	{
		addView ("Character", false);
		addView ("Window", false);
		addView ("Cinema", false);
		addView ("Fade", false);

		addView ("Window", true);
		addView ("Character", true);
		addView ("Icon", false);
		addMessage ("バトルの説明をするね！","I will now do description of Battle!");
		
		addTapWait ();
		addView ("Icon", true);
		addMessage ("私のアイコンを指でタップして敵に向けてドラッグしてから離す！","Tap my icon and drag towards the monster!");
		
		addTapWait ();
		addMessage ("敵に当たればダメージを与えられるの！","You will be given the damage to the monster when hit!");
		addView ("Icon", false);
		addTapWait ();
		addMessage ("敵のＨＰがなくなるまでダメージを与えれば倒すことが出来るわ！","It will defeat the monster of HP becomes 0");
		
		addTapWait ();
		addMessage ("画面上にある「穴」に敵を入れると「穴」を封印できるの！","You can also put in the HOLE by damage to the monster");
		
		addTapWait ();
		addMessage ("とりあえず、目の前を敵を倒しましょ！","Now, let's defeat the monster before my eyes");
		
		addTapWait ();
	}
	
	// Update is called once per frame
	public void Update ()
	{
		FixedUpdate ();
		
		// Hides the tutorial as soon as the queue is empty.
		if (check ()) {
			gameObject.SetActive(false);
		}
	}
}
