using UnityEngine;

public class FightingInterface : MonoBehaviour {

	public static FightingInterface Instance;
	
	public Vector3[] Positions;
	public Fighter[] Fighters;
	public Texture2D HealthTexture;
	public Texture2D HealthBackground;
	public Texture2D WinIcon;
	public Texture2D AttackButton;
	public Texture2D BlockButton;
	public Texture2D SecAttackButton;
	public Texture2D ForwardButton;
	public Texture2D BackwardButton;
	public Texture2D JumpButton;
	public Texture2D MagicButton;

	public GUIText EndMessageWin;
	public GUIText EndMessageLoose;
	public GUIText EndMessageDraw;
	
	private float defaultButtonSize;
	
	private Rect timerRect;
	private Rect leftHealthRect;
	private Rect rightHealthRect;
	private Rect realLeftHealthRect;
	private Rect realRightHealthRect;
	private Rect leftWinRect;
	private Rect rightWinRect;
	private Rect attackRect;
	private Rect blockRect;
	private Rect secAttackRect;
	private Rect forwardRect;
	private Rect backwardRect;
	private Rect jumpRect;
	private Rect magicRect;	
	
	public int WinsToWin = 2;
	public float RoundTime = 90;
	public Color timerColor = Color.red;
	private GUIStyle timerStyle;
	public float CameraPositionX;
	public string WinSound;
	public string LooseSound;
	public string[] AttackSound;
	public string[] SecondAttackSound;
	public string[] BlockSound;
	public string[] DamageSound;
	public string[] MagicSound;
	public string JumpSound;
	public string[] MoveSound;
	
	private bool cameraMode = true;
	
	public float MinZ = -5;
	public float MaxZ =  5;
	
	public float StartDelay = 3;

	private bool started = false;
	public bool roundEnd = false;
	private float startTimer = 0f;
	
	public float roundTimer = 0;
	
	public int Wins = 0;
	public int Looses = 0;
	public int Draws = 0;
	
	public bool stoped = false;
	
	// Use this for initialization
	void Start () {
		
		Instance = this;
		Spawn();
	}

	public static int GetIndex(Fighter f)
	{	
		return 0;
	}
	
	void Spawn()
	{
		Fighters[0] = (Instantiate(Fighters[0].gameObject, Positions[0], Fighters[0].transform.rotation) as GameObject).GetComponent<Fighter>();
		Fighters[1] = (Instantiate(Fighters[1].gameObject, Positions[1], Fighters[1].transform.rotation) as GameObject).GetComponent<Fighter>();
	
		Fighters[1].transform.Rotate(new Vector3(0, 180, 0));
		
		Fighters[1].gameObject.AddComponent(typeof(FighterAI));
		Fighters[1].Speed /= 2f;

		Fighters[1].AI = true;

		GetComponent<AxeLeftRight>().f = Fighters[0];
	}
	
	void RealStart()
	{
		defaultButtonSize = Mathf.Min(Screen.width, Screen.height)/8;
		roundTimer = 0;
		
		InitElements();
	}

	void Restart()
	{
		try
		{
			GameObject.Find("sceneNew").GetComponent<AudioSource>().enabled = false;	
		}
		catch
		{
		
		}	

		foreach(Fighter f in Fighters)
			f.Respawn();
	}
	
	void InitElements()
	{	
		timerRect = new Rect(Screen.width/2 - defaultButtonSize/2,10,defaultButtonSize,defaultButtonSize);
		timerStyle = new GUIStyle();
		timerStyle.alignment = TextAnchor.MiddleCenter ;
		timerStyle.fontSize = 60;
		timerStyle.normal.textColor = timerColor;
		
		leftHealthRect = new Rect(defaultButtonSize*1.1f,10,defaultButtonSize*4, defaultButtonSize/2);
		rightHealthRect = new Rect(Screen.width - defaultButtonSize*1.1f - defaultButtonSize*4,10,defaultButtonSize*4, defaultButtonSize/2);
		realLeftHealthRect = new Rect(leftHealthRect.x,10,defaultButtonSize*4, defaultButtonSize/2);
		realRightHealthRect = new Rect(rightHealthRect.x,10,defaultButtonSize*4, defaultButtonSize/2);
		
		leftWinRect = new Rect(leftHealthRect.x,defaultButtonSize/2 + 20, defaultButtonSize/4,defaultButtonSize/4);
		rightWinRect = new Rect(rightHealthRect.x,defaultButtonSize/2 + 20, defaultButtonSize/4,defaultButtonSize/4);

		attackRect = new Rect(Screen.width-defaultButtonSize*2,Screen.height - defaultButtonSize*1.75f - Interface.bannerRect.height,defaultButtonSize*1.5f,defaultButtonSize*1.5f);
		secAttackRect = new Rect(Screen.width-defaultButtonSize*2,Screen.height - defaultButtonSize*1.75f -defaultButtonSize*1.75f - Interface.bannerRect.height,defaultButtonSize*1.5f,defaultButtonSize*1.5f);
		magicRect = new Rect(Screen.width-defaultButtonSize*2,Screen.height - defaultButtonSize*1.75f -defaultButtonSize*1.75f - defaultButtonSize*1.75f - Interface.bannerRect.height,defaultButtonSize*1.5f,defaultButtonSize*1.5f);

		jumpRect = new Rect(defaultButtonSize*0.5f,Screen.height - defaultButtonSize*2 - 10 - Interface.bannerRect.height,defaultButtonSize*1.5f,defaultButtonSize*1.5f);
		backwardRect = new Rect(jumpRect.x + defaultButtonSize*1.75f,jumpRect.y,defaultButtonSize*1.5f,defaultButtonSize*1.5f);
		forwardRect = new Rect(backwardRect.x + defaultButtonSize*1.75f,jumpRect.y,defaultButtonSize*1.5f,defaultButtonSize*1.5f);
		blockRect = new Rect(magicRect.x,magicRect.y - defaultButtonSize*1.75f,defaultButtonSize*1.5f,defaultButtonSize*1.5f);
	}
	
	// Update is called once per frame
	void Update () {

		if(UserInterface.Instance.Mode != InterfaceMode.Game)
			return;

		if(Fighters[0].Health < Fighters[0].MaxHealth/3 && SoundPlayer.Enabled)
		{
			try
			{
				GameObject.Find("sceneNew").GetComponent<AudioSource>().enabled = true;
			}
			catch
			{
				
			}
		}

		if(Fighters[1].Health < Fighters[1].MaxHealth/3 && SoundPlayer.Enabled)
		{
			try
			{
				GameObject.Find("sceneNew").GetComponent<AudioSource>().enabled = true;
			}
			catch
			{
				
			}
		}

		// Camera
		Camera.main.transform.position += new Vector3(0, 0, Fighters[0].transform.position.z - Camera.main.transform.position.z - CameraPositionX);

		if(roundEnd)
		{
			if( startTimer > StartDelay)
			{
				startTimer = 0;
				roundEnd = false;
				Restart();
			}
			else
			{
				startTimer+=Time.deltaTime;
			}
			return;
		}

		Test();
		
		if(!started)
		{
			RealStart();
			started = true;
		}
		
		if(!stoped)
		{
			if(roundTimer > RoundTime)
			{
				Stop();
			}
			else
			{
				roundTimer += Time.deltaTime;
			}
			
			if(Fighters[0].Active && !Fighters[1].Active)
			{
				Stop();
			}
			
			if(!Fighters[0].Active && Fighters[1].Active)
			{
				Stop();
			}
		}
	}

	void Test()
	{
		if(Input.GetKeyDown(KeyCode.UpArrow))
			Fighters[0].TakeDamage(10);
			
		if(Input.GetKeyDown(KeyCode.DownArrow))
			Fighters[1].TakeDamage(10);
			
		if(Input.GetKey(KeyCode.Q))
			Fighters[0].MoveForward();
			
		if(Input.GetKey(KeyCode.A))
			Fighters[0].MoveBackward();

		if(Input.GetKey(KeyCode.Space))
			Fighters[0].DoJump();

		if(Input.GetKeyDown(KeyCode.LeftShift))
			Fighters[0].DoAttack();
		
		if(Input.GetKey(KeyCode.W))
			Fighters[0].DoBlock();
	}
	
	void Stop()
	{
		if(!roundEnd)
		{
			roundTimer = 0;
			
			stoped = true;
			
			if(Fighters[0].Health > Fighters[1].Health)
			{
				Wins++;
			}
			else if(Fighters[0].Health == Fighters[1].Health)
			{
				Draws++;
			}
			else
			{
				Looses++;
			}
			
			if(Fighters[0].Health <= 0)
			{
				Fighters[0].DoDeath();
			}
			
			if(Fighters[0].Health > 0)
			{
				Fighters[0].Stand();
			}
			
			if(Fighters[1].Health <= 0)
			{
				Fighters[1].DoDeath();
			}
			
			if(Fighters[1].Health > 0)
			{
				Fighters[1].Stand();
			}
			
			End();
		}
	}
	
	void End()
	{
		roundEnd = true;
		
		if(Wins >= WinsToWin)
		{
			SoundPlayer.PlaySound(WinSound);
			UserInterface.Instance.Win();
		}
		else if(Looses >= WinsToWin)
		{
			SoundPlayer.PlaySound(LooseSound);
			UserInterface.Instance.Loose();
		}
		else
		{
			if(!Fighters[1].Active || Fighters[0].Health > Fighters[1].Health)
			{
				SoundPlayer.PlaySound(WinSound);
			}
			else if(!Fighters[0].Active || Fighters[1].Health > Fighters[0].Health)
			{
				SoundPlayer.PlaySound(LooseSound);
			}			
			stoped = false;
		}
	}
	
	void OnGUI()
	{
		if(UserInterface.Instance.Mode == InterfaceMode.Game)
		{
			if(!stoped)
			{
				if(roundEnd)
				{
					DrawHealth();
					DrawWins();
				}
				else
				{
					DrawButtons();
					DrawHealth();
					DrawTimer();
					DrawWins();
				}
			}
			else
			{
				DrawHealth();
				DrawWins();
			}
		}
	}
	
	void DrawButtons()
	{
		if(AttackButton != null && GUI.Button(attackRect, AttackButton, new GUIStyle()))
		{
			Fighters[0].DoAttack();
		}
		
		if(SecAttackButton != null && GUI.Button(secAttackRect, SecAttackButton, new GUIStyle()))
		{
			Fighters[0].DoSecondAttack();
		}

		if(BlockButton != null && GUI.Button(blockRect, BlockButton, new GUIStyle()))
		{
			Fighters[0].DoBlock();
		}
		
		if(MagicButton != null && GUI.Button(magicRect, MagicButton, new GUIStyle()))
		{
			Fighters[0].DoMagic();
		}

		if(RepeatButton(forwardRect, ForwardButton))
		{
			if(Fighters[0].Rotated)
			{
				Fighters[0].MoveBackward();
			}
			else
			{
				Fighters[0].MoveForward();
			}
		}

		if(RepeatButton(backwardRect, BackwardButton))
		{
			if(!Fighters[0].Rotated)
			{
				Fighters[0].MoveBackward();
			}
			else
			{
				Fighters[0].MoveForward();
			}
		}

		if(JumpButton != null && GUI.Button(jumpRect, JumpButton, new GUIStyle()))
		{
			Fighters[0].DoJump();
		}
	}
	
	bool RepeatButton(Rect rect, Texture2D texture)
	{
		if(GUI.RepeatButton(rect, texture, new GUIStyle()))
		{
			return true;
		}
		
		foreach(Touch touch in Input.touches)
		{
			if(touch.position.x >= rect.x && touch.position.x <= rect.x + rect.width && touch.position.y >= Screen.height - rect.y - rect.height && touch.position.y <= Screen.height - rect.y)
			{
				return true;
			}
		}
		
		return false;
	}
	
	void DrawHealth()
	{
		float leftHealth = Fighters[0].Health <= 0 ? 0 : (float)Fighters[0].Health/Fighters[0].MaxHealth;
		float rightHealth = Fighters[1].Health <= 0 ? 0 : (float)Fighters[1].Health/Fighters[1].MaxHealth;
		
		realLeftHealthRect.width = leftHealthRect.width * leftHealth;
		realRightHealthRect.width = rightHealthRect.width * rightHealth;
		realRightHealthRect.x = rightHealthRect.x + rightHealthRect.width * (1-rightHealth);
		
		GUI.DrawTexture(leftHealthRect, HealthBackground);
		GUI.DrawTexture(rightHealthRect, HealthBackground);
		GUI.DrawTexture(realLeftHealthRect, HealthTexture);
		GUI.DrawTexture(realRightHealthRect, HealthTexture);
	}
		
	void DrawTimer()
	{
		GUI.Label(timerRect, Mathf.RoundToInt(RoundTime - roundTimer).ToString(), timerStyle);
	}
		
	void DrawWins()
	{
		if(Wins > 0)
		{
			GUI.DrawTexture(leftWinRect, WinIcon);
			
			if(Wins > 1)
			{
				GUI.DrawTexture(new Rect(leftWinRect.x+leftWinRect.width+5, leftWinRect.y, leftWinRect.width, leftWinRect.height), WinIcon);
			}
		}

		if(Looses > 0)
		{
			GUI.DrawTexture(rightWinRect, WinIcon);
			
			if(Looses > 1)
			{
				GUI.DrawTexture(new Rect(rightWinRect.x-rightWinRect.width-5, rightWinRect.y, rightWinRect.width, rightWinRect.height), WinIcon);
			}
		}
	}

	public bool CanMove(Vector3 newPosition)
	{
		if(newPosition.z > MaxZ)
			return false;

		if(newPosition.z < MinZ)
			return false;
			
		return true;
	}
	
	public Fighter GetEnemy(Fighter fighter)
	{
		if(fighter == Fighters[0])
		{
			return Fighters[1];
		}
	
		if(fighter == Fighters[1])
		{
			return Fighters[0];
		}
		
		return null;
	}
	
	public void AttackEffect()
	{
		#if UNITY_IPHONE
		iPhoneUtils.Vibrate();
		#else
		Handheld.Vibrate();
		#endif
		
		GetComponent<CameraRotator>().Rotate();
	}
}
