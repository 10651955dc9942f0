/*
 * Runs the race select screen, where difficulty buttons pick a series and level buttons pick a
 * track and move on to race setup. InitScene wires the tap handlers, records where each button
 * sits, makes Noob the starting difficulty and fills the labels. SetDifficultyValues writes the
 * two series-name fields and the difficulty in GameDatas.Current, and RenderResults copies them
 * into the labels. Each frame after setup, Update lowers the text of any button in the ACTIVE
 * state and puts the rest back, then redraws the labels. Level handlers write the chosen level
 * name to GameGlobal.Instance before loading the next scene.
 */
using UnityEngine;

public class UISceneRaceSelectTest : UIScene
{
	public SpriteText	trackSelectTitleLabel1						= null;
	public SpriteText	trackSelectTitleLabel2						= null;
	
	public SpriteText	trackSelectSeriesLabel1						= null;
	public SpriteText	trackSelectSeriesLabel2						= null;

	public SpriteText	debugDifficultyLabel						= null;


	public UIButton		buttonDifficultyNoob						= null;
	public UIButton		buttonDifficultySemiPro						= null;
	public UIButton		buttonDifficultyPro							= null;
	public UIButton		buttonDifficultyStar						= null;
	/// <summary>
	/// Each button gets a pair of positions taken from the button's own transform when InitEvents
	/// runs. The Down copy is 0.15 lower in y, so a button at y = 1.0 stores 1.0 and 0.85. If a
	/// button moves after InitEvents, these pairs are out of date.
	/// </summary>
	private Vector3 	buttonDifficultyNoobCurrent;
	private Vector3 	buttonDifficultyNoobCurrentDown;
	private Vector3 	buttonDifficultySemiProCurrent;
	private Vector3 	buttonDifficultySemiProCurrentDown;
	private Vector3 	buttonDifficultyProCurrent;
	private Vector3 	buttonDifficultyProCurrentDown;
	private Vector3 	buttonDifficultyStarCurrent;
	private Vector3 	buttonDifficultyStarCurrentDown;
	
	public UIButton		buttonLevel1								= null;
	public UIButton		buttonLevel2								= null;
	public UIButton		buttonLevel3								= null;
	public UIButton		buttonLevel4								= null;
	public UIButton		buttonLevel5								= null;
	public UIButton		buttonLevel6								= null;
	public UIButton		buttonLevel7								= null;
	private Vector3 	buttonLevel1Current;
	private Vector3 	buttonLevel1CurrentDown;
	private Vector3 	buttonLevel2Current;
	private Vector3 	buttonLevel2CurrentDown;
	private Vector3 	buttonLevel3Current;
	private Vector3 	buttonLevel3CurrentDown;
	private Vector3 	buttonLevel4Current;
	private Vector3 	buttonLevel4CurrentDown;
	private Vector3 	buttonLevel5Current;
	private Vector3 	buttonLevel5CurrentDown;
	private Vector3 	buttonLevel6Current;
	private Vector3 	buttonLevel6CurrentDown;
	private Vector3 	buttonLevel7Current;
	private Vector3 	buttonLevel7CurrentDown;

	/// <summary>
	/// Becomes true only after InitEvents has stored the positions. Until then Update does nothing,
	/// because the position fields are still zero vectors and would send every button's text to the
	/// origin.
	/// </summary>
	private bool		initialized									= false;

	/// <summary>
	/// These starting names never reach the screen. InitScene calls SetDifficultyValues, which
	/// overwrites them before the first RenderResults.
	/// </summary>
	private string		seriesName1									= "SERIES";
	private string		seriesName2									= "Supa Noob Series 1";
	
	public override void Awake ()
	{
		base.Awake();
	}
	
	public void Start()
	{
		// Unity calls Start before the first Update, so initialized is already set by the time
		// Update first runs.
		InitScene();
	}
	
	public override void InitScene()
	{
		base.InitScene();

		// InitEvents must run before initialized is set to true, so that Update never reads
		// position fields that have not been filled.
		InitEvents();

		initialized		= true;

		// Noob is the default difficulty, and it is also pushed into GameDatas so the debug label
		// matches it from the start.
		SetDifficultyValues(GameDifficultyType.DIFFICULTY_NOOB);

		RenderResults();
	}

	/// <summary>
	/// Any type outside the four checked leaves both names unchanged, but it is still passed on to
	/// GameDatas. The labels are not refreshed here, so callers run RenderResults, and Update also
	/// redraws every frame.
	/// </summary>
	public void SetDifficultyValues(GameDifficultyType type)
	{
		if (type 		== GameDifficultyType.DIFFICULTY_NOOB)
		{
			seriesName1										= "N00B SERIES";
			seriesName2										= "Supa N00b 1";
		}
		else if( type 	== GameDifficultyType.DIFFICULTY_SEMI)
		{
			seriesName1										= "SEMI-PRO SERIES";
			seriesName2										= "Supa Semi-Pro 1";
		}
		else if( type 	== GameDifficultyType.DIFFICULTY_PRO)
		{
			seriesName1										= "PRO SERIES";
			seriesName2										= "Supa Pro 1";
		}
		else if( type 	== GameDifficultyType.DIFFICULTY_STAR)
		{
			seriesName1										= "STAR SERIES";
			seriesName2										= "Supa Star 1";
		}
		
		GameDatas.Current.SetDifficultyValueByType(type);
	}
	
	
	public void InitEvents()
	{		
		// backButton and nextButton are not declared in this class, so they come from UIScene. A
		// missing button is skipped and gets no handler.
		if(backButton != null)
		{
			backButton.SetInputDelegate(ControlBackButton);
		}
		
		if(nextButton != null)
		{
			nextButton.SetInputDelegate(ControlNextButton);
		}
		
		
		if ( buttonDifficultyNoob != null )
		{
			// Vector3 is a struct, so these are copies. Lowering .y on the Down copy changes only
			// the stored value and does not move the button.
			buttonDifficultyNoobCurrent	 					= buttonDifficultyNoob.transform.position;
			buttonDifficultyNoobCurrentDown 				= buttonDifficultyNoob.transform.position;
			buttonDifficultyNoobCurrentDown.y 				-= 0.15f;
			buttonDifficultyNoob.SetInputDelegate(ControlDifficultyNoob);
		}
		
		if ( buttonDifficultySemiPro != null )
		{
			buttonDifficultySemiProCurrent	 				= buttonDifficultySemiPro.transform.position;
			buttonDifficultySemiProCurrentDown 				= buttonDifficultySemiPro.transform.position;
			buttonDifficultySemiProCurrentDown.y 			-= 0.15f;
			buttonDifficultySemiPro.SetInputDelegate(ControlDifficultySemiPro);
		}
		
		if ( buttonDifficultyPro != null )
		{
			buttonDifficultyProCurrent	 					= buttonDifficultyPro.transform.position;
			buttonDifficultyProCurrentDown 					= buttonDifficultyPro.transform.position;
			buttonDifficultyProCurrentDown.y 				-= 0.15f;
			buttonDifficultyPro.SetInputDelegate(ControlDifficultyPro);
		}
		
		if ( buttonDifficultyStar != null )
		{
			buttonDifficultyStarCurrent	 					= buttonDifficultyStar.transform.position;
			buttonDifficultyStarCurrentDown 				= buttonDifficultyStar.transform.position;
			buttonDifficultyStarCurrentDown.y 				-= 0.15f;
			buttonDifficultyStar.SetInputDelegate(ControlDifficultyStar);
		}
		
		
		
		
		
		// The seven level buttons follow the same pattern as the difficulty buttons. They record a
		// normal and a lowered position and attach their own tap handler.
		if ( buttonLevel1 != null )
		{
			buttonLevel1Current	 							= buttonLevel1.transform.position;
			buttonLevel1CurrentDown 						= buttonLevel1.transform.position;
			buttonLevel1CurrentDown.y 						-= 0.15f;
			buttonLevel1.SetInputDelegate(ControlSeriesLevel1);

		}
		if ( buttonLevel2 != null )
		{
			buttonLevel2Current	 							= buttonLevel2.transform.position;
			buttonLevel2CurrentDown 						= buttonLevel2.transform.position;
			buttonLevel2CurrentDown.y 						-= 0.15f;
			buttonLevel2.SetInputDelegate(ControlSeriesLevel2);

		}
		if ( buttonLevel3 != null )
		{
			buttonLevel3Current	 							= buttonLevel3.transform.position;
			buttonLevel3CurrentDown 						= buttonLevel3.transform.position;
			buttonLevel3CurrentDown.y 						-= 0.15f;
			buttonLevel3.SetInputDelegate(ControlSeriesLevel3);

		}
		if ( buttonLevel4 != null )
		{
			buttonLevel4Current	 							= buttonLevel4.transform.position;
			buttonLevel4CurrentDown 						= buttonLevel4.transform.position;
			buttonLevel4CurrentDown.y 						-= 0.15f;
			buttonLevel4.SetInputDelegate(ControlSeriesLevel4);

		}
		if ( buttonLevel5 != null )
		{
			buttonLevel5Current	 							= buttonLevel5.transform.position;
			buttonLevel5CurrentDown 						= buttonLevel5.transform.position;
			buttonLevel5CurrentDown.y 						-= 0.15f;
			buttonLevel5.SetInputDelegate(ControlSeriesLevel5);

		}
		if ( buttonLevel6 != null )
		{
			buttonLevel6Current	 							= buttonLevel6.transform.position;
			buttonLevel6CurrentDown 						= buttonLevel6.transform.position;
			buttonLevel6CurrentDown.y 						-= 0.15f;
			buttonLevel6.SetInputDelegate(ControlSeriesLevel6);

		}
		if ( buttonLevel7 != null )
		{
			buttonLevel7Current	 							= buttonLevel7.transform.position;
			buttonLevel7CurrentDown 						= buttonLevel7.transform.position;
			buttonLevel7CurrentDown.y 						-= 0.15f;
			buttonLevel7.SetInputDelegate(ControlSeriesLevel7);

		}
	}

	/// <summary>
	/// Puts the current series names on the two labels and shows the raw difficulty value from
	/// GameDatas as text on the debug label. Any label left unassigned is skipped.
	/// </summary>
	public void RenderResults()
	{
		if ( trackSelectSeriesLabel1 != null )
		{
			trackSelectSeriesLabel1.Text 								= seriesName1;
		}
		
		if ( trackSelectSeriesLabel2 != null )
		{
			trackSelectSeriesLabel2.Text 								= seriesName2;
		}
		
		if ( debugDifficultyLabel != null )
		{
			// Reads the value back from GameDatas rather than from a field here, so the label
			// shows whatever GameDatas holds, even if something else changed it.
			debugDifficultyLabel.Text 									= GameDatas.Current.currentDifficultyValue.ToString();
		}

	}

	// Update is called once per frame
	public void Update ()
	{
		if ( initialized == true )
		{
			/////////////////		TRACK SELECTION		////////////////////
			if ( buttonLevel1 != null )
			{
				// While a button is in the ACTIVE state its text is placed at the lowered
				// position; in any other state it goes back. Both targets come from the button's
				// transform, not from the text's own start position, so the text ends up at the
				// button's origin.
				if ( ( buttonLevel1.controlState == UIButton.CONTROL_STATE.ACTIVE ) )
				{
					buttonLevel1.spriteText.gameObject.transform.position 		= buttonLevel1CurrentDown;
				}
				else
				{
					buttonLevel1.spriteText.gameObject.transform.position 		= buttonLevel1Current;
				}
			}

			if ( buttonLevel2 != null )
			{
				if ( ( buttonLevel2.controlState == UIButton.CONTROL_STATE.ACTIVE ) )
				{
					buttonLevel2.spriteText.gameObject.transform.position 		= buttonLevel2CurrentDown;
				}
				else
				{
					buttonLevel2.spriteText.gameObject.transform.position 		= buttonLevel2Current;
				}
			}

			if ( buttonLevel3 != null )
			{
				if ( ( buttonLevel3.controlState == UIButton.CONTROL_STATE.ACTIVE ) )
				{
					buttonLevel3.spriteText.gameObject.transform.position 		= buttonLevel3CurrentDown;
				}
				else
				{
					buttonLevel3.spriteText.gameObject.transform.position 		= buttonLevel3Current;
				}
			}

			if ( buttonLevel4 != null )
			{
				if ( ( buttonLevel4.controlState == UIButton.CONTROL_STATE.ACTIVE ) )
				{
					buttonLevel4.spriteText.gameObject.transform.position 		= buttonLevel4CurrentDown;
				}
				else
				{
					buttonLevel4.spriteText.gameObject.transform.position 		= buttonLevel4Current;
				}
			}

			if ( buttonLevel5 != null )
			{
				if ( ( buttonLevel5.controlState == UIButton.CONTROL_STATE.ACTIVE ) )
				{
					buttonLevel5.spriteText.gameObject.transform.position 		= buttonLevel5CurrentDown;
				}
				else
				{
					buttonLevel5.spriteText.gameObject.transform.position 		= buttonLevel5Current;
				}
			}

			if ( buttonLevel6 != null )
			{
				if ( ( buttonLevel6.controlState == UIButton.CONTROL_STATE.ACTIVE ) )
				{
					buttonLevel6.spriteText.gameObject.transform.position 		= buttonLevel6CurrentDown;
				}
				else
				{
					buttonLevel6.spriteText.gameObject.transform.position 		= buttonLevel6Current;
				}
			}

			if ( buttonLevel7 != null )
			{
				if ( ( buttonLevel7.controlState == UIButton.CONTROL_STATE.ACTIVE ) )
				{
					buttonLevel7.spriteText.gameObject.transform.position 		= buttonLevel7CurrentDown;
				}
				else
				{
					buttonLevel7.spriteText.gameObject.transform.position 		= buttonLevel7Current;
				}
			}

			/////////////////		DIFFICULTY		////////////////////
			
			if ( buttonDifficultyNoob != null )
			{
				if ( ( buttonDifficultyNoob.controlState == UIButton.CONTROL_STATE.ACTIVE ) )
				{
					buttonDifficultyNoob.spriteText.gameObject.transform.position = buttonDifficultyNoobCurrentDown;
				}
				else
				{
					buttonDifficultyNoob.spriteText.gameObject.transform.position = buttonDifficultyNoobCurrent;
				}
			}
			
			if ( buttonDifficultySemiPro != null )
			{
				if ( ( buttonDifficultySemiPro.controlState == UIButton.CONTROL_STATE.ACTIVE ) )
				{
					buttonDifficultySemiPro.spriteText.gameObject.transform.position = buttonDifficultySemiProCurrentDown;
				}
				else
				{
					buttonDifficultySemiPro.spriteText.gameObject.transform.position = buttonDifficultySemiProCurrent;
				}
			}
			
			if ( buttonDifficultyPro != null )
			{
				if ( ( buttonDifficultyPro.controlState == UIButton.CONTROL_STATE.ACTIVE ) )
				{
					buttonDifficultyPro.spriteText.gameObject.transform.position = buttonDifficultyProCurrentDown;
				}
				else
				{
					buttonDifficultyPro.spriteText.gameObject.transform.position = buttonDifficultyProCurrent;
				}
			}
			
			if ( buttonDifficultyStar != null )
			{
				if ( ( buttonDifficultyStar.controlState == UIButton.CONTROL_STATE.ACTIVE ) )
				{
					buttonDifficultyStar.spriteText.gameObject.transform.position = buttonDifficultyStarCurrentDown;
				}
				else
				{
					buttonDifficultyStar.spriteText.gameObject.transform.position = buttonDifficultyStarCurrent;
				}
			}
			
			// Redrawing every frame keeps the labels in line with GameDatas even when it changes
			// outside this class's handlers.
			RenderResults();
		}
	}


	//////////////		CALLBACKS		/////////////
	private void ControlBackButton(ref POINTER_INFO info)
	{
		// Only TAP events do anything; press, release and other pointer events are ignored by
		// every handler here.
		if (info.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			LoadSceneMain();
		}
	}
	
	private void ControlNextButton(ref POINTER_INFO info)
	{
		if (info.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			LoadSceneRaceSetup();
		}
	}	

	private void ControlDifficultyNoob(ref POINTER_INFO info)
	{
		if (info.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			// The handler redraws right away instead of waiting for the next Update, so the labels
			// change in the same frame as the tap.
			SetDifficultyValues(GameDifficultyType.DIFFICULTY_NOOB);
			RenderResults();
		}
	}	
	
	private void ControlDifficultySemiPro(ref POINTER_INFO info)
	{
		if (info.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			SetDifficultyValues(GameDifficultyType.DIFFICULTY_SEMI);
			RenderResults();
		}
	}	
	
	private void ControlDifficultyPro(ref POINTER_INFO info)
	{
		if (info.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			SetDifficultyValues(GameDifficultyType.DIFFICULTY_PRO);
			RenderResults();
		}
	}	
	
	private void ControlDifficultyStar(ref POINTER_INFO info)
	{
		if (info.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			SetDifficultyValues(GameDifficultyType.DIFFICULTY_STAR);
			RenderResults();
		}
	}	
	
	
	private void ControlSeriesLevel1(ref POINTER_INFO info)
	{
		if (info.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			// The level name is stored on the global singleton before the scene loads, so it is
			// already set when the race setup scene starts.
			GameGlobal.Instance.currentLevel		= "Level1";
			LoadSceneRaceSetup();
		}
	}	
	
	private void ControlSeriesLevel2(ref POINTER_INFO info)
	{
		if (info.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			GameGlobal.Instance.currentLevel		= "Level2";
			LoadSceneRaceSetup();
		}
	}	
	
	private void ControlSeriesLevel3(ref POINTER_INFO info)
	{
		if (info.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			GameGlobal.Instance.currentLevel		= "Level3";
			LoadSceneRaceSetup();
		}
	}	
	
	private void ControlSeriesLevel4(ref POINTER_INFO info)
	{
		if (info.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			GameGlobal.Instance.currentLevel		= "Level4";
			LoadSceneRaceSetup();
		}
	}	
	
	private void ControlSeriesLevel5(ref POINTER_INFO info)
	{
		if (info.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			GameGlobal.Instance.currentLevel		= "Level5";
			LoadSceneRaceSetup();
		}
	}	
	
	private void ControlSeriesLevel6(ref POINTER_INFO info)
	{
		if (info.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			GameGlobal.Instance.currentLevel		= "Level6";
			LoadSceneRaceSetup();
		}
	}	
	
	private void ControlSeriesLevel7(ref POINTER_INFO info)
	{
		if (info.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			GameGlobal.Instance.currentLevel		= "Level7";
			LoadSceneRaceSetup();
		}
	}	
}
