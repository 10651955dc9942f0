/*
 * Drives an info screen with three scrollable sections (help, options, credits) and the options
 * controls. Start runs InitScene, which records a target height for each ready section object and
 * then calls InitEvents. InitEvents wires the button, radio, slider and text-field delegates and
 * loads audio and control settings from the current profile. Swipes and section buttons go through
 * ShowItem, which clamps the index, eases the scroll area and recolours the labels; dragging only
 * nudges the area until drag end snaps it back. Edits update working fields, and CheckIfSaveNeeded
 * runs on each edit and once a second from Update, writing the settings out only when they differ
 * from the last snapshot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
 
/// <summary>
/// backButton, InitScene, Awake and LoadSceneMain are not declared here and come from the UIScene
/// base.
/// </summary>
public class UISceneInfo : UIScene
{
    public UIButton buttonHelp;
    public UIButton buttonCredits;
    public UIButton buttonOptions;
    public UIButton buttonWebsite;
    public UIButton buttonEmail;
    public UIButton buttonWebsiteFooter;
    public UIButton buttonEmailFooter;
    public Color colorSelected;
    public Color colorNormal;
    public SpriteText labelHelp;
    public SpriteText labelCredits;
    public SpriteText labelOptions;
	/// <summary>
	/// Section index shared by the swipe, drag and button handlers. ShowItem stores it only after
	/// clamping it to 0..2, though the swipe handler briefly sets it to -1 or 3 before calling
	/// ShowItem.
	/// </summary>
	private int currentSelectedIndex;
    /// <summary>
    /// Each footer button and the clear-data button keep three values captured in InitEvents: the
    /// button's own local position, which ResetButtons restores every frame; its label's resting
    /// local position; and that label position lowered by 0.05 for the pressed look.
    /// </summary>
    private Vector3 buttonWebsiteFooterPosition;
    private Vector3 buttonWebsiteFooterCurrent;
    private Vector3 buttonWebsiteFooterCurrentDown;
    private Vector3 buttonEmailFooterPosition;
    private Vector3 buttonEmailFooterCurrent;
    private Vector3 buttonEmailFooterCurrentDown;
    private Vector3 buttonClearCareerDataPosition;
    private Vector3 buttonClearCareerDataCurrent;
    private Vector3 buttonClearCareerDataCurrentDown;
    public GameObject scrollAreaObject;
    public GameObject creditsObject;
    public GameObject helpObject;
    public GameObject optionsObject;
    public UITextField labelPlayerNameInput;
    public UIButton buttonClearCareerData;
    public UIButton buttonClearCareerDataConfirm;
    public UIButton buttonClearCareerDataCancel;

    public UIRadioBtn radioTiltInput;
    public UIRadioBtn radioTouchInput;
    public RadioBtnGroup radioGroup;
    public UIButton profileButton;
    public UISlider musicSlider;
    public UISlider effectsSlider;
 
    /// <summary>
    /// Working copies of the settings that the sliders and radio buttons edit; SaveSettings writes
    /// exactly these values.
    /// </summary>
    private double musicSliderValue = 0.5;
    private double effectsSliderValue = 0.5;
    private bool useTouchControls = true;

    /// <summary>
    /// Snapshot of the values at the last check. The 0.1 start values differ from the 0.5 working
    /// defaults, so if InitEvents skips the profile load (no GameGlobal instance) the first
    /// CheckIfSaveNeeded sees a change. SaveSettings then does nothing for the same reason, and the
    /// snapshot catches up.
    /// </summary>
    private double lastMusicSliderValue = 0.1;
    private double lastEffectsSliderValue = 0.1;
    private bool lastUseTouchControls = true;

    /// <summary>
    /// Scroll-area target heights filled by InitScene, one per ready section object, in credits,
    /// options, help order; EaseByPosition indexes it with the index ShowItem uses.
    /// </summary>
    public List<Vector3> positions = new List<Vector3>();
    /// <summary>
    /// Seconds accumulated since the last periodic save check in Update; saveInterval is the
    /// threshold that triggers the check.
    /// </summary>
    private float currentTimeBlock;
    private float saveInterval = 1f;

    /// <summary>
    /// Initializes a new instance of the <see cref="UISceneInfo"/> class.
    /// </summary>
    public UISceneInfo ()
	{

	}

    public override void Awake()
    {
        base.Awake();
    }

    public void Start()
	{
        // InitScene must run first because it fills positions, which ShowItem reads through
        // EaseByPosition, and loads the settings the controls display.
        InitScene();
		// currentSelectedIndex is still 0 here, so the help section is shown and ShowItem's help
		// achievement and profile save run on every scene start.
		ShowItem(currentSelectedIndex);
    }

    void OnEnable()
    {
        // Each subscription here has a matching removal in OnDisable. The FingerGestures events
        // are reached through the type, so a handler left attached would keep this component
        // reachable and keep running after it is disabled.
        Messenger<string>.AddListener(AlertDialogMessages.DIALOG_CLEAR_DATA, OnClearDataDialog);  

        //@see http://docs.unity3d.com/Documentation/ScriptReference/index.Writing_Event_Functions.html
        //     for more information on timing

        //@see http://docs.unity3d.com/Documentation/ScriptReference/MonoBehaviour.OnEnable.html
        //     for correct timing between Awake() and Start()

        FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
        FingerGestures.OnFingerStationaryBegin += FingerGestures_OnFingerStationaryBegin;
        FingerGestures.OnFingerStationary += FingerGestures_OnFingerStationary;
        FingerGestures.OnFingerStationaryEnd += FingerGestures_OnFingerStationaryEnd;
        FingerGestures.OnFingerMoveBegin += FingerGestures_OnFingerMoveBegin;
        FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
        FingerGestures.OnFingerMoveEnd += FingerGestures_OnFingerMoveEnd;
        FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
        FingerGestures.OnFingerLongPress += FingerGestures_OnFingerLongPress;
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
        FingerGestures.OnFingerSwipe += FingerGestures_OnFingerSwipe;
        FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
        FingerGestures.OnLongPress += FingerGestures_OnLongPress;
        FingerGestures.OnTap += FingerGestures_OnTap;
        FingerGestures.OnSwipe += FingerGestures_OnSwipe;
        FingerGestures.OnDragBegin += FingerGestures_OnDragBegin;
        FingerGestures.OnDragMove += FingerGestures_OnDragMove;
        FingerGestures.OnDragEnd += FingerGestures_OnDragEnd;
        FingerGestures.OnPinchBegin += FingerGestures_OnPinchBegin;
        FingerGestures.OnPinchMove += FingerGestures_OnPinchMove;
        FingerGestures.OnPinchEnd += FingerGestures_OnPinchEnd;
        FingerGestures.OnRotationBegin += FingerGestures_OnRotationBegin;
        FingerGestures.OnRotationMove += FingerGestures_OnRotationMove;
        FingerGestures.OnRotationEnd += FingerGestures_OnRotationEnd;
        FingerGestures.OnTwoFingerLongPress += FingerGestures_OnTwoFingerLongPress;
        FingerGestures.OnTwoFingerTap += FingerGestures_OnTwoFingerTap;
        FingerGestures.OnTwoFingerSwipe += FingerGestures_OnTwoFingerSwipe;
        FingerGestures.OnTwoFingerDragBegin += FingerGestures_OnTwoFingerDragBegin;
        FingerGestures.OnTwoFingerDragMove += FingerGestures_OnTwoFingerDragMove;
        FingerGestures.OnTwoFingerDragEnd += FingerGestures_OnTwoFingerDragEnd;
    }

    void OnDisable()
    {
        // Keep this list in step with OnEnable; any event added there and not removed here stays
        // subscribed.
        Messenger<string>.RemoveListener(AlertDialogMessages.DIALOG_CLEAR_DATA, OnClearDataDialog);
     
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
        FingerGestures.OnFingerStationaryBegin -= FingerGestures_OnFingerStationaryBegin;
        FingerGestures.OnFingerStationary -= FingerGestures_OnFingerStationary;
        FingerGestures.OnFingerStationaryEnd -= FingerGestures_OnFingerStationaryEnd;
        FingerGestures.OnFingerMoveBegin -= FingerGestures_OnFingerMoveBegin;
        FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
        FingerGestures.OnFingerMoveEnd -= FingerGestures_OnFingerMoveEnd;
        FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
        FingerGestures.OnFingerLongPress -= FingerGestures_OnFingerLongPress;
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
        FingerGestures.OnFingerSwipe -= FingerGestures_OnFingerSwipe;
        FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
        FingerGestures.OnLongPress -= FingerGestures_OnLongPress;
        FingerGestures.OnTap -= FingerGestures_OnTap;
        FingerGestures.OnSwipe -= FingerGestures_OnSwipe;
        FingerGestures.OnDragBegin -= FingerGestures_OnDragBegin;
        FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
        FingerGestures.OnDragEnd -= FingerGestures_OnDragEnd;
        FingerGestures.OnPinchBegin -= FingerGestures_OnPinchBegin;
        FingerGestures.OnPinchMove -= FingerGestures_OnPinchMove;
        FingerGestures.OnPinchEnd -= FingerGestures_OnPinchEnd;
        FingerGestures.OnRotationBegin -= FingerGestures_OnRotationBegin;
        FingerGestures.OnRotationMove -= FingerGestures_OnRotationMove;
        FingerGestures.OnRotationEnd -= FingerGestures_OnRotationEnd;
        FingerGestures.OnTwoFingerLongPress -= FingerGestures_OnTwoFingerLongPress;
        FingerGestures.OnTwoFingerTap -= FingerGestures_OnTwoFingerTap;
        FingerGestures.OnTwoFingerSwipe -= FingerGestures_OnTwoFingerSwipe;
        FingerGestures.OnTwoFingerDragBegin -= FingerGestures_OnTwoFingerDragBegin;
        FingerGestures.OnTwoFingerDragMove -= FingerGestures_OnTwoFingerDragMove;
        FingerGestures.OnTwoFingerDragEnd -= FingerGestures_OnTwoFingerDragEnd;
    }

    //
    // Start - Finger Events (triggers)
    // @see http://docs.unity3d.com/Documentation/ScriptReference/index.Writing_Event_Functions.html
    #region FingerGestures

    private void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)                                                                                 
    {
    }

    /// <summary>
    /// The empty handlers exist so that every FingerGestures event can be subscribed and
    /// unsubscribed as a set; only the single-finger swipe, drag move and drag end handlers do
    /// anything.
    /// </summary>
    private void FingerGestures_OnFingerMoveBegin(int fingerIndex, Vector2 fingerPos)
    {
    }

    private void FingerGestures_OnFingerMove(int fingerIndex, Vector2 fingerPos)
    {
    }

    private void FingerGestures_OnFingerMoveEnd(int fingerIndex, Vector2 fingerPos)
    {
    }

    private void FingerGestures_OnFingerStationaryBegin(int fingerIndex, Vector2 fingerPos)
    {
    }

    private void FingerGestures_OnFingerStationary(int fingerIndex, Vector2 fingerPos, float elapsedTime)
    {
    }

    private void FingerGestures_OnFingerStationaryEnd(int fingerIndex, Vector2 fingerPos, float elapsedTime)
    {
    }

    private void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
    }

    private void FingerGestures_OnFingerLongPress(int fingerIndex, Vector2 fingerPos)
    {
    }

    private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
    {
    }

    private void FingerGestures_OnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        // Up moves to the next section and Down to the previous one, and ShowItem clamps the
        // result. A swipe up at index 2 sets 3, then ShowItem stores 2 and eases back to the same
        // spot. Left and right swipes only re-snap to the current section.
        if (direction == FingerGestures.SwipeDirection.Up) {
			currentSelectedIndex = currentSelectedIndex + 1;
			ShowItem(currentSelectedIndex);
            LogUtil.Log("Swipe.Up");
        } else if (direction == FingerGestures.SwipeDirection.Down) {
			currentSelectedIndex = currentSelectedIndex - 1;
			ShowItem(currentSelectedIndex);
            LogUtil.Log("Swipe.Down");
        } else {
			ShowItem(currentSelectedIndex);
		}
    }

    private void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
    {
    }

    private void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        
        // Moves the scroll area directly, without easing, by 0.4 units for each drag event whose
        // vertical delta exceeds 2: upward for positive delta, downward otherwise, with the index
        // checks gating each direction. A delta.y of 5 raises the area by 0.4, while a delta.y of
        // 1.5 leaves it where it is.
        Vector3 pos = scrollAreaObject.transform.position;
        if(Mathf.Abs(delta.y) > 2f)
        {
            if(delta.y > 0)
            {
                if(currentSelectedIndex > -1)
                {
                    pos.y += 0.4f;
                }
            } else if(currentSelectedIndex < 3)
            {
                pos.y -= 0.4f;
            }
            scrollAreaObject.transform.position = pos;
        }
    }

    private void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
    {
		// Snaps the area back to the selected section's stored height, discarding the free
		// movement made during the drag.
		ShowItem(currentSelectedIndex);
    }

    private void FingerGestures_OnLongPress(Vector2 fingerPos)
    {
    }

    private void FingerGestures_OnTap(Vector2 fingerPos, int tapCount)
    {
    }

    private void FingerGestures_OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
    }

    private void FingerGestures_OnDragBegin(Vector2 fingerPos, Vector2 startPos)
    {
    }

    private void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
    {
    }

    private void FingerGestures_OnDragEnd(Vector2 fingerPos)
    {
    }

    private void FingerGestures_OnPinchBegin(Vector2 fingerPos1, Vector2 fingerPos2)
    {
    }

    private void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
    {
    }

    private void FingerGestures_OnPinchEnd(Vector2 fingerPos1, Vector2 fingerPos2)
    {
    }

    private void FingerGestures_OnRotationBegin(Vector2 fingerPos1, Vector2 fingerPos2)
    {
    }

    private void FingerGestures_OnRotationMove(Vector2 fingerPos1, Vector2 fingerPos2, float rotationAngleDelta)
    {
    }

    private void FingerGestures_OnRotationEnd(Vector2 fingerPos1, Vector2 fingerPos2, float totalRotationAngle)
    {
    }

    private void FingerGestures_OnTwoFingerLongPress(Vector2 fingerPos)
    {
    }

    private void FingerGestures_OnTwoFingerTap(Vector2 fingerPos, int tapCount)
    {
    }

    private void FingerGestures_OnTwoFingerSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
    }

    private void FingerGestures_OnTwoFingerDragBegin(Vector2 fingerPos, Vector2 startPos)
    {
    }

    private void FingerGestures_OnTwoFingerDragMove(Vector2 fingerPos, Vector2 delta)
    {
    }

    private void FingerGestures_OnTwoFingerDragEnd(Vector2 fingerPos)
    {
    }
    #endregion FingerGestures
    // End - Finger Events (triggers)
    //
 
    //
    // Start - Public Functions
    // @see http://docs.unity3d.com/Documentation/ScriptReference/index.Writing_Event_Functions.html
    #region Public Functions
    private void LabelPlayerNameInputEvent(IKeyFocusable field)
    {
        // Trimmed input. An empty or whitespace-only name is rejected by putting the current
        // profile name back into the field.
        string newName = field.Content.Trim();
        if (newName.Length == 0)
        {
            labelPlayerNameInput.Text = GameProfiles.Current.username;
            return;
        }

        LogUtil.Log("Profile name saved: " + newName);

        // isLocalOnlyUpdate stays true only for users who are not third-party network users.
        // Network readiness stays false when no GameNetworks instance exists.
        bool isLocalOnlyUpdate = true;
        bool isNetworkReady = false;
        if (GameNetworks.Instance != null)
        {
            isNetworkReady = GameNetworks.Instance.isThirdPartyNetworkReady;
        }
        bool isThirdPartyUser = GameProfiles.Current.IsThirdPartyNetworkUser();
        if (isThirdPartyUser)
        {
            isLocalOnlyUpdate = false;
        }

        // A third-party user with the network ready keeps the existing name, and the field
        // reverts. Otherwise the change goes through: a local user calls ChangeUser(name, true),
        // and a third-party user whose network is not ready calls ChangeUser(name, false).
        if (isThirdPartyUser && isNetworkReady)
        {
            // failover to original
            labelPlayerNameInput.Text = GameProfiles.Current.username;
        }
        else
        {
            GameState.Instance.ChangeUser(newName, isLocalOnlyUpdate);
        }
    }
    #endregion Public Functions


    #region Developer Helpers

    /// <summary>
    /// Both dialog helpers act only when the alert dialog reports ready; otherwise the call does
    /// nothing.
    /// </summary>
    public void ShowProfileDataDialog()
    {
        if (AlertDialog.Instance.IsReady())
        {
            AlertDialog.Instance.ShowAlertClearData();
        }
    }

    public void HideProfileDataDialog()
    {
        if (AlertDialog.Instance.IsReady())
        {
            AlertDialog.Instance.HideAlert();
        }
    }
    #endregion Developer Helpers


    public override void InitScene()
    {
        // Each section object adds a target only if it is ready. A missing one shifts the later
        // entries down and shortens the list, and EaseByPosition then ignores indices past the
        // end.
        base.InitScene();

        //@start CREDITS OBJECT
        if (creditsObject.IsReady())
        {
            // The target keeps the section's x, sets z to 0 and puts y 34 above the section. Only
            // that y is used later, by EaseByPosition.
            positions.Add(new Vector3(creditsObject.transform.position.x, creditsObject.transform.position.y + 34f, 0f));
        }
        //@end CREDITS OBJECT

        //@start OPTION OBJECT
        if (optionsObject.IsReady())
        {
            positions.Add(new Vector3(optionsObject.transform.position.x, optionsObject.transform.position.y + 34f, 0f));
        }
        //@end OPTION OBJECT

        //@start HELP OBJECT
        if (helpObject.IsReady())
        {
            positions.Add(new Vector3(helpObject.transform.position.x, helpObject.transform.position.y + 34f, 0f));
        }
        //@end HELP OBJECT


        InitEvents();
    }

    /// <summary>
    /// Wires each assigned control and skips any that is left null.
    /// </summary>
    public void InitEvents()
    {
        // Add back UI navigation
        if (backButton != null)
        {
            // backButton is given ButtonBackClicked here and ButtonBackgroundPanelClicked further
            // down; both play the click and load the main scene.
            backButton.SetInputDelegate(ButtonBackClicked);
        }

        if (buttonHelp != null)
        {
            buttonHelp.SetInputDelegate(ButtonHelpClicked);
        }
        if (buttonOptions != null)
        {
            buttonOptions.SetInputDelegate(ButtonOptionsClicked);
        }
        if (buttonCredits != null)
        {
            buttonCredits.SetInputDelegate(ButtonCreditsClicked);
        }
        if (buttonWebsite != null)
        {
            buttonWebsite.SetInputDelegate(ButtonWebsiteClicked);
        }
        if (buttonWebsiteFooter != null)
        {            
            // Captured so that ResetButtons and the release handlers can restore the button. The
            // label positions are captured only when the button has a spriteText; otherwise they
            // keep their default zero vectors.
            buttonWebsiteFooterPosition = buttonWebsiteFooter.transform.localPosition;
            if (buttonWebsiteFooter.spriteText != null)
            {
                buttonWebsiteFooterCurrent = buttonWebsiteFooter.spriteText.gameObject.transform.localPosition;
                buttonWebsiteFooterCurrentDown = buttonWebsiteFooter.spriteText.gameObject.transform.localPosition;
                // The pressed label sits 0.05 below its resting position, e.g. a resting y of 0.2
                // gives 0.15.
                buttonWebsiteFooterCurrentDown.y -= 0.05f;
            }
            buttonWebsiteFooter.SetInputDelegate(WebsiteFooterClicked);
        }
        if (buttonEmail != null)
        {
            buttonEmail.SetInputDelegate(ButtonEmailClicked);
        }        
        if (buttonEmailFooter != null)
        {
            buttonEmailFooterPosition = buttonEmailFooter.transform.localPosition;
            if (buttonEmailFooter.spriteText != null)
            {
                buttonEmailFooterCurrent = buttonEmailFooter.spriteText.gameObject.transform.localPosition;
                buttonEmailFooterCurrentDown = buttonEmailFooter.spriteText.gameObject.transform.localPosition;
                buttonEmailFooterCurrentDown.y -= 0.05f;
            }
            buttonEmailFooter.SetInputDelegate(EmailFooterClicked);
        }

        if (GameGlobal.Instance != null)
        {
            // Profile values load only when a GameGlobal instance exists. The snapshot is set to
            // the loaded values, so the first periodic check finds no change and does not save.
            musicSliderValue = GameProfiles.Current.GetAudioMusicVolume();
            LogUtil.Log("Loaded musicSliderValue:" + musicSliderValue);
            effectsSliderValue = GameProfiles.Current.GetAudioEffectsVolume();
            LogUtil.Log("Loaded effectsSliderValue:" + effectsSliderValue);
            useTouchControls = GameProfiles.Current.GetControlTouch();
            lastMusicSliderValue = musicSliderValue;
            lastEffectsSliderValue = effectsSliderValue;
            lastUseTouchControls = useTouchControls;
        }

        if (radioTiltInput != null)
        {
            radioTiltInput.SetInputDelegate(InputDelegate);
            // Tilt is shown as the inverse of the touch setting, so exactly one of the two radio
            // buttons starts on.
            radioTiltInput.Value = !useTouchControls;
        }

        if (radioTouchInput != null)
        {
            radioTouchInput.SetInputDelegate(InputDelegate);
            radioTouchInput.Value = useTouchControls;
        }

        if (musicSlider != null)
        {
            musicSlider.SetInputDelegate(InputDelegate);
            musicSlider.SetValueChangedDelegate(ValueChangedDelegate);
            // Slider positions come from the values just loaded, so these assignments must stay
            // after the profile read.
            musicSlider.Value = (float)musicSliderValue;
        }

        if (effectsSlider != null)
        {
            effectsSlider.SetInputDelegate(InputDelegate);
            effectsSlider.SetValueChangedDelegate(ValueChangedDelegate);
            effectsSlider.Value = (float)effectsSliderValue;
        }

        if (labelPlayerNameInput != null)
        {
            // Commits go through LabelPlayerNameInputEvent, and the field starts with the current
            // profile name.
            labelPlayerNameInput.SetCommitDelegate(LabelPlayerNameInputEvent);
            labelPlayerNameInput.Text = GameProfiles.Current.username;
        }

        if (backButton != null)
        {
            backButton.SetInputDelegate(ButtonBackgroundPanelClicked);
        }

        if (buttonClearCareerData != null) {
            // Same capture pattern as the footer buttons, for the clear-data button and its label.
            buttonClearCareerDataPosition = buttonClearCareerData.transform.localPosition;
            if (buttonClearCareerData.spriteText != null) {
                buttonClearCareerDataCurrent = buttonClearCareerData.spriteText.gameObject.transform.localPosition;
                buttonClearCareerDataCurrentDown = buttonClearCareerData.spriteText.gameObject.transform.localPosition;
                buttonClearCareerDataCurrentDown.y -= 0.05f;
            }
            buttonClearCareerData.SetInputDelegate(ButtonClearCareerDataClicked);
        }
    }

    private void ClearProfileData() {
        // Resets the events of the current career. It is reached only from a YES result in
        // OnClearDataDialog.
        GameCareers.Current.ResetEvents();
    }

    private void OnClearDataDialog(string result) {
        // Any answer hides the dialog if it is ready; only YES also resets the data.
        if (result == AlertDialogResultMessages.DIALOG_RESULT_YES) {
            ClearProfileData();
        }
        if (AlertDialog.Instance.IsReady()) {
            AlertDialog.Instance.HideAlert();
        }
    }

    public void EaseByPosition(int index) {
		// Moves only the scroll area's y to the stored target, keeping x and z, and calls MoveTo
		// with 0.5 as its time. Any index at or beyond positions.Count is ignored.
		if (scrollAreaObject.IsReady() && positions.Count > index) {
			Vector3 pos = scrollAreaObject.transform.position;
            pos.y = positions[index].y;
            scrollAreaObject.MoveTo(pos, 0.5f);
        }
	}


    /// <summary>
    /// Central selection step used by swipes, drag end, the section buttons and Start. For the
    /// labels, index 0 is help, 1 is options and 2 is credits; the selected label fades to
    /// colorSelected and the others fade to colorNormal.
    /// </summary>
    public void ShowItem( int currentItemIndex ) {
		
		// Get the value
		if(currentItemIndex < 0) {
			// Out-of-range indices are clamped, so -1 becomes 0 and 3 becomes 2.
			currentItemIndex = 0 ;
		}
		
		// Get the value
		if(currentItemIndex > 2) {
			currentItemIndex = 2 ;
		}
		
		currentSelectedIndex = currentItemIndex ;
		
		// start movement of the menu		
		EaseByPosition(currentItemIndex);
		
		if (labelHelp != null) {
			if( currentItemIndex == 0 ) {
				labelHelp.gameObject.ColorTo(colorSelected, 0.5f);
                // Selecting help or credits sets its achievement and saves the profile on every
                // selection, not just the first, including the call from Start and each drag end.
                GamePlayerProgress.Instance.SetAchievement(GameAchievements.ACHIEVE_UI_HELP);
                GameState.Instance.SaveProfile();
			} else {
				labelHelp.gameObject.ColorTo(colorNormal, 0.5f);
			}
         	
		}

        if (labelOptions != null) {
            if (currentItemIndex == 1)
            {
				labelOptions.gameObject.ColorTo(colorSelected, 0.5f);
            }else{
				labelOptions.gameObject.ColorTo(colorNormal, 0.5f);
			}
           
        }

        if (labelCredits != null) {
            if (currentItemIndex == 2)
            {
				labelCredits.gameObject.ColorTo(colorSelected, 0.5f);         
                GamePlayerProgress.Instance.SetAchievement(GameAchievements.ACHIEVE_UI_CREDITS);
                GameState.Instance.SaveProfile();
			}else{
				labelCredits.gameObject.ColorTo(colorNormal, 0.5f);
			}
         	
        }
	}

    private void ValueChangedDelegate(IUIObject obj) {
        // The exact type match means a subclass of UISlider is ignored. The value goes into the
        // matching working field, and a save check runs at once, so a slider saves on each value
        // change that differs from the snapshot.
        if (obj.GetType() == typeof(UISlider)) {
            UISlider slider = (UISlider)obj;
            if (slider == effectsSlider) {
                effectsSliderValue = slider.Value;
            }else if(slider == musicSlider){
                 musicSliderValue = slider.Value;
            }
            CheckIfSaveNeeded();
        }
    }

	/// <summary>
	/// Inputs the delegate.
	/// </summary>
	/// <param name="ptr">Ptr.</param>
	private void InputDelegate(ref POINTER_INFO ptr) {
		// A TAP on a radio button that reads false turns it on, turns the other off and updates
		// useTouchControls. A tap on the button that already reads true changes nothing, and the
		// save check then finds no difference.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {	

            if (ptr.targetObj.GetType() == typeof(UIRadioBtn)) {
                GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);

                UIRadioBtn radioBtn = (UIRadioBtn)ptr.targetObj;               
                if (radioBtn == radioTiltInput) {
                    if (radioBtn.Value == false) {
                        radioTiltInput.Value = true;
                        radioTouchInput.Value = false;
                        useTouchControls = false;
                    }
                }else if(radioBtn == radioTouchInput){
                    if (radioBtn.Value == false) {
                        radioTouchInput.Value = true;
                        radioTiltInput.Value = false;
                        useTouchControls = true;
                    }
                }
                CheckIfSaveNeeded();
            }
		}         
		
		// Moving off a slider only plays the click; the value itself arrives through
		// ValueChangedDelegate.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF) {
			if (ptr.targetObj.GetType() == typeof(UISlider)) {
                UISlider slider = (UISlider)ptr.targetObj;       
                if (slider == effectsSlider) {
                    GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);                    
                }else if(slider == musicSlider){
                    GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
                }
                
			}
		}
	}

     
    /// <summary>
    /// Does nothing without a GameGlobal instance. Otherwise it applies the volumes to AudioSystem,
    /// stores them and the control choice in the profile, sets tilt control to the inverse of
    /// touch, and saves the profile.
    /// </summary>
    void SaveSettings() {
        if (GameGlobal.Instance != null)
        {
            AudioSystem.Instance.SetAmbienceVolume(musicSliderValue);
            AudioSystem.Instance.SetEffectsVolume(effectsSliderValue);

            GameProfiles.Current.SetAudioMusicVolume(musicSliderValue);
            GameProfiles.Current.SetAudioEffectsVolume(effectsSliderValue);
            GameProfiles.Current.SetControlTouch(useTouchControls);

            GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);

            GameGlobal.Instance.gameSettings.TiltControlEnabled = !useTouchControls;
            GameState.Instance.SaveProfile();
        }
    }


    /// <summary>
    /// Compares the working values with the snapshot and saves once if any differ. It then always
    /// refreshes the snapshot, so the same change is not saved again. An effects-volume change also
    /// plays the click here, in addition to the click SaveSettings plays.
    /// </summary>
    void CheckIfSaveNeeded() {
        bool changes = false;
        if (lastMusicSliderValue != musicSliderValue) {
            changes = true;
            
        }

        if (lastEffectsSliderValue != effectsSliderValue) {
            changes = true;
            GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
        }

        if (lastUseTouchControls != useTouchControls) {
            changes = true;
        }

        if (changes) {
            SaveSettings();
            LogUtil.Log("SAVING OPTIONS...");
        }

        lastMusicSliderValue = musicSliderValue;
        lastEffectsSliderValue = effectsSliderValue;
        lastUseTouchControls = useTouchControls;
    }

    void Update() {

        // Runs the save check once more than saveInterval seconds have built up, then restarts
        // from 0 and drops the remainder; at a steady 60 frames per second this is roughly every
        // 61st frame.
        currentTimeBlock += Time.deltaTime;

        if (currentTimeBlock > saveInterval) {
            currentTimeBlock = 0f;
            CheckIfSaveNeeded();         
        }        
	}

    public void LateUpdate() {
        // Runs after Update each frame, so the button positions captured in InitEvents override
        // any move of the button transforms made during the frame.
        ResetButtons();
    }

    /// <summary>
    /// Resets the buttons.
    /// </summary>
    public void ResetButtons() {
        // Unity's object truth test skips buttons that are unassigned or destroyed. Only the
        // button transforms are restored; the label offsets set by the press handlers are left
        // alone.
        if (buttonClearCareerData) {
            buttonClearCareerData.transform.localPosition = buttonClearCareerDataPosition;
        }
        if (buttonEmailFooter) {
            buttonEmailFooter.transform.localPosition = buttonEmailFooterPosition;
        }   
        if (buttonWebsiteFooter) {
            buttonWebsiteFooter.transform.localPosition = buttonWebsiteFooterPosition; 
        }
    }

    #region Button Event Handlers

    private void ButtonBackClicked(ref POINTER_INFO info)
    {
        // Section and navigation handlers act only on TAP; every other pointer event is ignored.
        if (info.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
            LoadSceneMain();
        }
    }

    private void ButtonHelpClicked(ref POINTER_INFO info)
    {
        if (info.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
            ShowItem(0);
        }
    }

    private void ButtonOptionsClicked(ref POINTER_INFO info)
    {
        if (info.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
            ShowItem(1);
        }
    }

    private void ButtonCreditsClicked(ref POINTER_INFO info)
    {
        if (info.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
            ShowItem(2);
        }
    }

    /// <summary>
    /// Static, so it reads no scene state; it plays the click and opens a web view.
    /// </summary>
    private static void ButtonWebsiteClicked(ref POINTER_INFO info)
    {
        if (info.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
            Platforms.Instance.ShowWebView("Dratemex Dratemex Games","http://supasupagames.example");
        }
    }

    private void WebsiteFooterClicked(ref POINTER_INFO info)
    {
        if (info.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);            

            Platforms.Instance.ShowWebView("Dratemex Dratemex Games", "http://supasupagames.example");
            // After a tap the button returns to its captured position. PRESS lowers only the
            // label's y to the pressed height, keeping x and z, and RELEASE or RELEASE_OFF
            // restores the label's y and the button position.
            buttonWebsiteFooter.transform.localPosition = buttonWebsiteFooterPosition;

        }
        else if (info.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {  // press down
            Vector3 temp = buttonWebsiteFooter.spriteText.gameObject.transform.localPosition;
            temp.y = buttonWebsiteFooterCurrentDown.y;
            buttonWebsiteFooter.spriteText.gameObject.transform.localPosition = temp;
            
            
        }
        else if (info.evt == POINTER_INFO.INPUT_EVENT.RELEASE || info.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
        {
            Vector3 temp = buttonWebsiteFooter.spriteText.gameObject.transform.localPosition;
            temp.y = buttonWebsiteFooterCurrent.y;
            buttonWebsiteFooter.spriteText.gameObject.transform.localPosition = temp;            
            buttonWebsiteFooter.transform.localPosition = buttonWebsiteFooterPosition;
           
        }
    }
  
    /// <summary>
    /// Static like the website handler; it plays the click and opens an email view with an empty
    /// body.
    /// </summary>
    private static void ButtonEmailClicked(ref POINTER_INFO info)
    {
        if (info.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
            Platforms.Instance.ShowEmailView("info@supasupagames.example", "Contacting from DratemexDratemexCross", string.Empty, false);
        }
    }

    private void EmailFooterClicked(ref POINTER_INFO info)
    {
        // Uses the same tap, press and release pattern as the website footer, but opens an email
        // view instead of a web view.
        if (info.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
            Platforms.Instance.ShowEmailView("info@supasupagames.example", "Contacting from DratemexDratemexCross", string.Empty, false);
            buttonEmailFooter.transform.localPosition = buttonEmailFooterPosition;
           
        }
        else if (info.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {  // press down
                                 
            Vector3 temp = buttonEmailFooter.spriteText.gameObject.transform.localPosition;
            temp.y = buttonEmailFooterCurrentDown.y;
            buttonEmailFooter.spriteText.gameObject.transform.localPosition = temp;
       }
        else if (info.evt == POINTER_INFO.INPUT_EVENT.RELEASE || info.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
        {            
            Vector3 temp = buttonEmailFooter.spriteText.gameObject.transform.localPosition;
            temp.y = buttonEmailFooterCurrent.y;
            buttonEmailFooter.spriteText.gameObject.transform.localPosition = temp;
            buttonEmailFooter.transform.localPosition = buttonEmailFooterPosition;
                     
        }
    }

    /// <summary>
    /// Behaves like ButtonBackClicked; InitEvents assigns it to backButton after that handler.
    /// </summary>
    private void ButtonBackgroundPanelClicked(ref POINTER_INFO info)
    {
        if (info.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
            LoadSceneMain();
        }
    }

    private void ButtonClearCareerDataClicked(ref POINTER_INFO info) {
        // A TAP opens the clear-data dialog. OnClearDataDialog, which OnEnable subscribes to
        // DIALOG_CLEAR_DATA, is where a YES answer leads to the reset. PRESS and release move the
        // label in the same way as the footer buttons.
        if (info.evt == POINTER_INFO.INPUT_EVENT.TAP) {
            GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
            ShowProfileDataDialog();          
            buttonClearCareerData.transform.localPosition = buttonClearCareerDataPosition;
        }
        else if (info.evt == POINTER_INFO.INPUT_EVENT.PRESS) {  // press down
            Vector3 temp = buttonClearCareerData.spriteText.gameObject.transform.localPosition;
            temp.y = buttonClearCareerDataCurrentDown.y;
            buttonClearCareerData.spriteText.gameObject.transform.localPosition = temp;
        }
        else if (info.evt == POINTER_INFO.INPUT_EVENT.RELEASE || info.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF) {
            Vector3 temp = buttonClearCareerData.spriteText.gameObject.transform.localPosition;
            temp.y = buttonClearCareerDataCurrent.y;
            buttonClearCareerData.spriteText.gameObject.transform.localPosition = temp;
            buttonClearCareerData.transform.localPosition = buttonClearCareerDataPosition;

        }
    }

    #endregion

}
