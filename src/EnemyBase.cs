/*
 * Runs one enemy ball. Start measures the monster sprite and sets the starting radius. Each frame,
 * Update slows the body, plays the fade-out motion, runs the AI list and the AIType behaviour,
 * then runs the head of the State queue. ApplyDamage lowers HP and, for non-bosses, shrinks the
 * radius in proportion; at zero HP it spawns a dead_enemy sprite under the UI root that lasts two
 * seconds. ApplyDead queues a DeadState and turns off the collider only when the body's diameter
 * fits the given hole size.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using UnityEngine.UI;



[System.Serializable]
public class EnemyBase : BallBase
{

	public float	Scale { get; set; }	// スケールアニメーション
	public GameObject	m_DamageObject;	// 一定時間経過後、消えるオブジェクトの登録
	/// <summary>
	/// Queue of StateBase objects. Update runs only the element at index 0 each frame and drops it
	/// once it reports End.
	/// </summary>
	private ArrayList	State = new ArrayList();
	public ArrayList	AI = new ArrayList();
	public ANIM_TYPE	Motion { get; set; }		// 状態遷移（見た目）
	private ANIM_TYPE	Next { get; set; }	// アニメーションが変化したときに次に遷移する状態のために用意
	private Image		m_gauge;
	public bool			Barrier { get; set; }		// 攻撃を受け付けない状態
	public int			BarrierCount { get; set; }	// アイテムを+状態時の時に発動される
	public GameObject	Hole { get; set; }			// 丸の状態を見るためのオブジェクト
	private float		m_radius;			// 自身の半径
	public float		m_image_rect;

	public GameObject	m_Gauge;
	public GameObject	m_Monster;
	/// <summary>
	/// Frames left before collision sounds may play. Update counts it down from 20, so hits right
	/// after spawn are silent.
	/// </summary>
	private int			m_sound_wait = 20;
	private RectTransform	m_rect;

	public void alpha(Image cimg,float alpha)
	{
		Color col = cimg.color;
		col.a = alpha;
		cimg.color = col;
	}
	public float alpha(Image cimg)
	{
		return cimg.color.a;
	}

	/*
	*	スタートメソッド
	*/
	void Start()
	{
		// ステート関係
		AddState();

		m_rect = this.GetComponent<RectTransform>();

		Image _img = m_Monster.GetComponent<Image>();
		Rect _r = _img.sprite.rect;
		// The larger sprite side becomes the full diameter. setRadius divides by this value, so it
		// must be set here before any setRadius call.
		float _size = Mathf.Max(_r.width,_r.height);
		m_image_rect = _size;

		this.setRadius(_size/2);

		m_gauge = m_Gauge.GetComponent<Image>();

		m_sound_wait = 20;
	}

	/*
	*	画像の設定
	*/
	public void setImage(Sprite img)
	{
		foreach (Transform child in this.transform)
		{
			if(child.name == "Monster")
			{
				Image _img = child.GetComponent<Image>();
				_img.sprite = img;
				_img.SetNativeSize();
				Debug.Log("★★★★muri!!sd");
				return;
			}
		}
		Debug.Log("muri!!sd");
	}

	/*
	*	サイズを再設定することで、引っ張って遊べるようになる
	*/
	private void refreshSize(float _radius)
	{
		CircleCollider2D _col = this.GetComponent<CircleCollider2D>();
		if(_col)
		{
			_col.radius = _radius;
		}
		Rigidbody2D _rig = this.GetComponent<Rigidbody2D>();
		if (Boss)
		{
			_rig.mass		= 200;
		}
		else
		{
			// Mass grows with size: radius 90 gives 3, and anything under 30 clamps to 1. Bosses
			// are fixed at 200, and a dead enemy drops to 1.
			_rig.mass		= _radius/30;
			if(_rig.mass < 1)
			{
				_rig.mass = 1;
			}
		}
		if(HP<=0)
		{
			HP				= 0;
			_rig.mass		= 1;
		}
	}

	/*
	*	外部から呼び出す用（DamageStateを追加する）
	*/
	public void ApplyDamage(int dmg, bool cri = false)
	{
		if (this.Barrier)
		{
			dmg = 0;
		}
		HP = HP - dmg;
		if (HP < 0)
		{
			HP = 0;
		}

		if (Boss == false) {

			// Radius follows remaining HP. With m_image_rect 200 and HP 30 of 100, setRadius gets
			// 30 and clamps it to 40.
			float _rate = (float)HP / (float)MAX_HP;
			this.setRadius(m_image_rect / 2 * _rate);

			if (HP == 0){

				// 9999 as hole size passes the diameter check for any radius below 4999.5.
				// damage_dead stays true, so no hole-in is counted.
				this.ApplyDead (9999);

				GameObject prefab = (GameObject)(UnityEngine.Resources.Load ("prefab/battle/dead_enemy"));
				GameObject _object = UnityEngine.Object.Instantiate (prefab);
				_object.SetActive (true);

				_object.transform.position = this.gameObject.transform.position;

				Image _img = _object.GetComponent<Image> ();
				Image _targetimg = m_Monster.GetComponent<Image> ();
				_img.sprite = UnityEngine.Resources.Load<Sprite> ("monster/" + _targetimg.sprite.name);

				foreach (GameObject root in this.transform.FindRootObject())
				{
					if (root.name == "UI") {
						_object.transform.SetParent (root.transform);
					}
				}
				UnityEngine.Object.Destroy (_object.gameObject, 2.0f);
				return;
			}
		} else {
			if(HP == 0){
				this.ApplyDead (9999);
				// An AIType 99 boss removes every other child of the Enemies root when it dies.
				if (AIType == 99) {
					foreach (GameObject parent in this.transform.FindRootObject()) {
						if (parent.name == "Enemies")
						{
							foreach (Transform child in parent.transform)
							{
								if (child != this.transform)
								{
									Destroy(child.gameObject);
								}
							}
						}
					}
				}

				GameObject prefab = (GameObject)(UnityEngine.Resources.Load ("prefab/battle/dead_enemy"));
				GameObject _object = UnityEngine.Object.Instantiate (prefab);
				_object.SetActive (true);

				_object.transform.position = this.gameObject.transform.position;

				Image _img = _object.GetComponent<Image> ();
				Image _targetimg = m_Monster.GetComponent<Image> ();
				_img.sprite = UnityEngine.Resources.Load<Sprite> ("monster/" + _targetimg.sprite.name);

				foreach (GameObject root in this.transform.FindRootObject()) {
					if (root.name == "UI") {
						_object.transform.SetParent (root.transform);
					}
				}
				UnityEngine.Object.Destroy (_object.gameObject, 2.0f);
				return;
			}
		}
		// Damage that did not kill is queued as a DamageState, behind any states already waiting.
		Debug.Log("DMG:"+dmg+" RAD:"+m_radius);
		State.Add(new DamageState(dmg,cri));
	}

	// 穴を生成するときに外部から呼び出す用
	public void callApplyDead(int hole_size)
	{
		this.ApplyDead (hole_size,false);
	}
	public void ApplyDead(int hole_size,bool damage_dead = true)
	{
		// 穴が入れば、DeadStateを追加する（キャラクターを消必要はないので、当たり判定のみ消す
		if ((this.m_radius*2) <= hole_size) {
			Debug.Log ("DEAD!!!");
			AudioSource audioSource = this.GetComponent<AudioSource> ();
			audioSource.clip = UnityEngine.Resources.Load<AudioClip> ("sound/SE/battle/se_shoot00");
			audioSource.volume = SaveData.Player ().SE;
			audioSource.Play ();
			State.Add (new DeadState ());
			CircleCollider2D _col = this.GetComponent<CircleCollider2D> ();
			_col.enabled = false;
			// Only calls through callApplyDead notify GameMain; deaths from damage do not.
			if (!damage_dead) {
				foreach (GameObject parent in this.transform.FindRootObject()) {
					GameMain gm = parent.GetComponent<GameMain> ();
					if (gm) {
						gm.AddHolein ();
					}
				}
			}
		}
	}

	/*
	*	イメージコンポーネント取得
	*/
	public Image GetCharacter()
	{
		return m_Monster.GetComponent<Image>();
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Item")
		{
			// Each item touched adds 60 frames of barrier, which Update spends at one per frame.
			this.BarrierCount += 60;
			Destroy(coll.gameObject);
			return;
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		AudioSource audioSource = this.GetComponent<AudioSource>();

		// Integer Range excludes the upper bound, so each of the two clips has an even chance.
		if (UnityEngine.Random.Range (0, 2) == 0) {
			audioSource.clip = UnityEngine.Resources.Load<AudioClip> ("sound/SE/battle/se_hit00");
		} else {
			audioSource.clip = UnityEngine.Resources.Load<AudioClip> ("sound/SE/battle/se_hit01");
		}

		if (m_sound_wait == 0) {
			audioSource.volume = SaveData.Player().SE;
			audioSource.Play ();
		}
		// コンボ数追加
		if (coll.gameObject.tag == "Enemy")
		{
			// The combo counts every enemy contact, even while the sound is held back.
			GLOBAL.BattleCombo++;
		}
	}

	/*
	*	モーションを変更する
	*/
	public void motion(ANIM_TYPE _set, ANIM_TYPE _next = ANIM_TYPE.NONE, bool _inv= true)
	{
		// With _inv false the call changes nothing.
		if (_inv)
		{
			this.Motion = _set;
			this.Next = _next;
		}
	}

	/*
	*	半径の変更
	*	次第に縮むのも半径で
	*/
	public void setRadius(float _radius = 50)
	{
		// Radius never goes below 40, so heavy damage stops shrinking the enemy there.
		if (_radius < 40)
		{
			_radius = 40;
		}

		Image _img = m_Monster.GetComponent<Image>();
		if (_img != null)
		{
			float _scale = m_image_rect / 2;			// 現実
			float _RMscale = _radius / _scale;	// 設定する大きさのスケール（やっぱり180?->100? みたいなものが出てくるので、大本に設定するところを変える。
			Vector3 _v = Vector3.one * _RMscale;
			this.transform.localScale = _v;

			// This equals the clamped _radius; the scale is radius over the sprite's half-size, so
			// 40 over 100 gives 0.4.
			m_radius = _scale * _RMscale;

			Image _cimg_img = m_Gauge.GetComponent<Image>();
			// Gauge scale is m_image_rect/140 and does not follow _radius.
			Vector3 _gauge_scale = Vector3.one * _scale * 2 / 140;
			_cimg_img.transform.localScale = _gauge_scale;

			this.refreshSize(m_radius);
		}
	}
	public float getRadius()
	{
		return this.m_radius;
	}

	/*
	*	ステートの追加（スタート時に呼ばれる）
	*/
	private void AddState()
	{
		// Queues a WaitState with a random argument from 0 to 9, then a MotionState; Update runs
		// them in that order.
		State.Add(new WaitState(UnityEngine.Random.Range(0, 10)));
		State.Add(new MotionState());
	}

	/*
	*	テクスチャを透過することで、
	*	フェードアウトを表現する。
	*/
	private void updateMotion()
	{
		Image _img = this.GetCharacter();
		if(!_img)
		{
			return;
		}

		switch (this.Motion)
		{
			case ANIM_TYPE.IN:
			break;
		case ANIM_TYPE.OUT:

			Rigidbody2D _rig = this.GetComponent<Rigidbody2D>();
			_rig.velocity = Vector3.zero;
				
			RectTransform _rt = _img.rectTransform;
			// OUT grows the image 2% and fades it 6% each frame. From alpha 1 it falls under 0.02
			// after about 64 frames, and then the object is destroyed.
			_rt.localScale *= 1.02f;

			Image _col_img = m_gauge.GetComponent<Image>();
			alpha(_col_img,0.0f);
			alpha(_img,alpha(_img)*0.94f);

			if (alpha(_img) < 0.02f)
			{
				Destroy(this.gameObject);
			}
			_img.rectTransform.Rotate(Vector3.forward, 10);
			break;

		case ANIM_TYPE.DAMAGE:
			break;
		}
	}

	public void updateBreak()
	{
		// Speed limits scale with Screen.width/720, so at 1440 pixels wide the upper limit is
		// about 400.6.
		float _rate = Screen.width/MyBehaviour.SCREEN_W;
		// ブレイク処理
		if (this.GetComponent<Rigidbody2D>().velocity.magnitude > 200.3f*_rate)
		{
			// Fast bodies lose 0.8% of their speed per frame and slower ones 10%; anything under
			// the lower limit stops dead.
			this.GetComponent<Rigidbody2D>().velocity = this.GetComponent<Rigidbody2D>().velocity * 0.992f;
		}
		else if (this.GetComponent<Rigidbody2D>().velocity.magnitude > 0.1f*_rate) {
            // Gravity消滅の時用3/30が追加した
            this.GetComponent<Rigidbody2D>().velocity = this.GetComponent<Rigidbody2D>().velocity * 0.9f;
        }
		else
		{
			this.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
		}
	}

	public int	AIType { get; set; }
	private void updateAI()
	{
		if (this.AI.Count == 0 || this.HP==0)
		{
			return;
		}

		// Only the first AI entry updates each frame. When it ends it is removed, so the next
		// entry runs from the following frame.
		foreach (AI _ai in this.AI)
		{
			_ai.update();
			if (_ai.End)
			{
				this.AI.RemoveAt(0);
			}
			break;
		}

		switch (AIType)
		{
			case 1:		// aitype：1 自身が母体（ビジュアル的に大きいやつ）
				foreach (GameObject parent in this.transform.FindRootObject())
				{
					if (parent.name == "Enemies")
					{
						// The barrier stays up while Enemies holds more than one child.
						if (parent.transform.childCount > 1)
						{
							this.Barrier = true;
						}
						else
						{
							this.Barrier = false;
						}
					}
				}
				break;

			case 99:	// 自身が子供
				break;

			case 3:	// 穴に吸い込まれる
				foreach (GameObject parent in this.transform.FindRootObject())
				{
					if (parent.name == "UI")
					{
						foreach (Transform child in parent.transform)
						{
							if (child.name == "item_flag(Clone)" && child.GetComponent<CircleCollider2D>().enabled)
							{
								Vector2 dir = (child.transform.position - this.transform.position);
								Rigidbody2D _rig = this.GetComponent<Rigidbody2D>();
								// Force is scaled by mass, so every enemy gets the same pull
								// acceleration toward each active item flag.
								_rig.AddForce(dir.normalized * 400 * _rig.mass);
							}
						}
					}
				}
				break;
			
			case 4:	// なんもしない
				break;
		}
	}

	/*
	*	更新
	*/
	void Update () 
	{
		this.updateBreak();
		this.updateMotion();
		this.updateAI();

		// ステートの処理
		if (State.Count > 0)
		{
			// Only the head state runs each frame, so queued states execute one after another.
			StateBase st =(StateBase) State[0];
			st.Exec(this);
			st.ExecAfter();
			if (st.End)
			{
				State.RemoveAt(0);
			}
		}

		// 穴の大きさを調べて、Radiusと比べる
		float _hole_size = 0;
		if (this.Hole)
		{
			_hole_size = this.Hole.GetComponent<Hole>().getHoleSize();
		}

		// This runs after updateAI, so a running BarrierCount overrides the AIType 1 barrier
		// choice for this frame.
		if (BarrierCount>0)
		{
			this.Barrier = true;
			this.BarrierCount--;
			if (this.BarrierCount == 0)
			{
				this.Barrier = false;
			}
		}

		// The barrier look wins. Otherwise target_mid shows when the hole is strictly wider than
		// the diameter, and target_high shows in all other cases.
		if (this.Barrier)
		{
			this.m_gauge.sprite = UnityEngine.Resources.Load<Sprite>("game/target_baria");
		}
		else if (_hole_size > (this.m_radius * 2))
		{
			this.m_gauge.sprite = UnityEngine.Resources.Load<Sprite>("game/target_mid");
		}
		else
		{
			this.m_gauge.sprite = UnityEngine.Resources.Load<Sprite>("game/target_high");
		}

		if (m_sound_wait > 0)
		{
			m_sound_wait--;
		}

		// Leaving the ±400 by ±600 anchored area applies lethal damage, which takes a living enemy
		// through the zero-HP path.
		if( HP > 0 && (
			m_rect.anchoredPosition.y  <  -600 ||
			m_rect.anchoredPosition.y  >  600 ||
			m_rect.anchoredPosition.x  <  -400 ||
			m_rect.anchoredPosition.x  >  400 )
		)
		{
			Debug.Log("画面外："+m_rect.anchoredPosition);
			this.ApplyDamage(9999999);
		}
	}
}
