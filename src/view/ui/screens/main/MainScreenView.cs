/*
 * Results screen. Its setters fan each measurement out to the main and split tables, and the split
 * table also receives the value as its "possible" one. A fat number input dispatches
 * ON_POS_FAT_CHANGED_EVENT. A slide-up input panel moves between three stops: closed
 * (startInputY), table (mainTableAnimY or splitTableAnimY) and numpad (numpadAnimY). Start
 * computes the stops, Update eases the panel toward endInputY while an animation flag is set, and
 * the drag handlers move it by hand and snap it on release.
 */
namespace calrabex.view.ui.screens.main {
  using helper;
  using System.Collections;
  using System.IO;
  using UnityEngine;
  using UnityEngine.UI;

  public class MainScreenView : BaseUIView{

    public const string ON_EDIT_BTN_CLICK_EVENT = "on_edit_btn_click_event";
    public const string ON_UPGRADE_BTN_CLICK_EVENT = "on_upgrade_btn_click_event";
    public const string ON_TOGGLE_WIREFRAME_EVENT = "on_toggle_wireframe_event";
    public const string ON_TOGGLE_SPLIT_EVENT = "on_toggle_split_event";
    public const string ON_POS_FAT_CHANGED_EVENT = "on_pos_fat_changed_event";

    [Header("Buttons")]
    [SerializeField]
    private Button gearBtn;
    [SerializeField]
    private RectTransform buttonContainer;
    [SerializeField]
    private Button editBtn; 
    [SerializeField]
    private Button wireframeBtn;
    [SerializeField]
    private Button splitBtn; 
    [SerializeField]
    private Button singleBtn;
    [SerializeField]
    private Button shareBtn;
    [SerializeField]
    protected Button upgradeBtn;
    [SerializeField]
    private Button tableToggleBtn;
    [SerializeField]
    private Button closeTableBtn;

    [Header("Inputs")]
    [SerializeField]
    private RectTransform inputArea;
    [SerializeField]
    protected CombineNumInputWithCell numInput;
    [SerializeField]
    protected NumpadView numpad;

    [Header("Table")]
    [SerializeField]
    private MainTableView mainTable;
    [SerializeField]
    private SplitTableView splitTable;

    /// <summary>
    /// isTableOpened is true while the panel is at, or heading to, a table or numpad stop;
    /// OnFatValueChanged and OnPointerClick check it.
    /// </summary>
    private bool isTableOpened = false;
    private bool isNumpadOpened = false;
    private bool isSplitMode = false;

    /// <summary>
    /// endInputY is the target y of the running animation; only the four ShowAnim/HideAnim methods
    /// set it.
    /// </summary>
    private float endInputY;
    private float startInputY;
    private float splitTableAnimY;
    private float mainTableAnimY;
    private float numpadAnimY;
    /// <summary>
    /// startDragPointY holds the pointer y from the previous drag call, so each call applies only
    /// the movement since the last one.
    /// </summary>
    private float startDragPointY;

    /// <summary>
    /// Update handles both flags the same way, and the anim methods set at most one of them;
    /// HideInput and dragging clear both, which stops any easing.
    /// </summary>
    private bool showAnimState = false;
    private bool hideAnimState = false;

    /// <summary>
    /// The previous state is kept to tell apart moves between MAIN and MENU. Before the first call,
    /// curState is default(GameStates).
    /// </summary>
    private GameStates curState;
    private GameStates prevState;

    private string prevMsrmSystem;
    private string curMsrmSystem;
    private string version;

    public string Sex {
      set {
        mainTable.Sex = value; 
        splitTable.Sex = value;
      }
    }
    /// <summary>
    /// Like the other paired setters, setting Bmi also resets the split table's possible BMI to the
    /// same value; BmiPos changes only that possible value.
    /// </summary>
    public float Bmi {
      set {
        mainTable.Bmi = value;
        splitTable.Bmi = value;
        splitTable.BmiPos = value;
      }
    }
    public float BmiPos {
      set {
        splitTable.BmiPos = value;
      }
    }
    public float Fat {
      set {
        mainTable.Fat = value;
        splitTable.Fat = value;
        splitTable.FatPos = value;
      }
    }
    public float FatPos {
      set {
        splitTable.FatPos = value;
      }
    }
    public float FatRange {
      set {
        mainTable.FatRange = value;
        splitTable.FatRange = value;
      }
    }
    public vo.ThresholdVO FatThreshold {
      set {
        // Loads the threshold's min, max and default into the fat input through SilentUpdate, then
        // re-localizes the input.
        SetInputValues(value.Min, value.Max, value.Default);
        numInput.Localize();
      }
    }
    public float Height {
      set {
        mainTable.Height = value;
        splitTable.Height = value;
        splitTable.HeightPos = value;
      }
    }
    public float Weight {
      set {
        mainTable.Weight = value;
        splitTable.Weight = value;
        splitTable.WeightPos = value;
      }
    }
    public float WeightPos {
      set {
        splitTable.WeightPos = value;
      }
    }
    public float Waist {
      set {
        mainTable.Waist = value;
        splitTable.Waist = value;
        splitTable.WaistPos = value;
      }
    }
    public float WaistPos {
      set {
        splitTable.WaistPos = value;
      }
    }
    public float Neck {
      set {
        mainTable.Neck = value;
        splitTable.Neck = value;
        splitTable.NeckPos = value;
      }
    }
    public float NeckPos {
      set {
        splitTable.NeckPos = value;
      }
    }
    public float Hip {
      set {
        mainTable.Hip = value;
        splitTable.Hip = value;
        splitTable.HipPos = value;
      }
    }
    public float HipPos {
      set {
        splitTable.HipPos = value;
      }
    }

    public override void Init() {
      base.Init();
      numInput.Init();
      numInput.DataType = MeasurementDataType.Weight;
      numInput.OnValueChanged += OnFatValueChanged;
      // Starting an edit raises the panel to the numpad stop; ending the edit lowers it back to
      // the table stop.
      numInput.OnStartEditTF += ShowAnimNumpad;
      numInput.OnEndEditTF += HideAnimNumpad;

      // Numpad key presses are handed straight to the number input's handler.
      numpad.OnUserInput += numInput.OnNumpadInputHandler;

      mainTable.Init();
      splitTable.Init();
      // The split table starts hidden; ToggleSplitMode swaps which of the two tables is visible.
      splitTable.Hide();

      upgradeBtn.onClick.AddListener(OnUpgradeVersion);
    }

    public void OnStateChanged( GameStates newStates ) {
      prevState = curState;
      curState = newStates;
      // Going MAIN→MENU leaves the screen shown, while MENU from any other state hides it. MAIN
      // shows the screen and, unless it comes back from MENU, dispatches the current fat value.
      switch (newStates) {
        case GameStates.MENU:
          if ( prevState != GameStates.MAIN) {
            Hide();
          }
          break;
        case GameStates.MAIN:
          Show();
          if ( prevState != GameStates.MENU ) {
            dispatcher.Dispatch(ON_POS_FAT_CHANGED_EVENT, numInput.Value);
          }
          break;
        default:
          Hide();
          break;
      }
      // Leaving MAIN for any state other than MENU snaps the panel closed and leaves split mode.
      // For example, MAIN→NECK hides the screen, calls HideInput, and toggles split mode off if it
      // was on.
      if (curState != GameStates.MENU && prevState == GameStates.MAIN) {
        HideInput();
        if (isSplitMode) {
          ToggleSplitMode();
        }
      }
    }

    public override void Localize() {
      base.Localize();
      mainTable.Localize();
      splitTable.Localize();
      numInput.Localize();
    }

    protected override void SetupLocalization() {
      MarkForLocalization(upgradeBtn.GetComponentInChildren<Text>());
    }

    public void UpdateMsrmSystem(string value) {
      prevMsrmSystem = curMsrmSystem;
      curMsrmSystem = value;
      // Every receiver gets the new system first. ToggleInputValues then re-applies the input's
      // own min, max and value through SilentUpdate, and Localize redraws all texts.
      numInput.MsrmSystem = curMsrmSystem;
      mainTable.MsrmSystem = curMsrmSystem;
      splitTable.MsrmSystem = curMsrmSystem;
      ToggleInputValues();
      Localize();
    }

    public void UpdateVersion( string value) {
      version = value;
      mainTable.UpdateVersion(version);
      splitTable.UpdateVersion(version);
    }

    /// <summary>
    /// A tap outside both the input cell and the numpad cancels editing and, when the panel is
    /// open, lowers it back to the table stop.
    /// </summary>
    public void OnPointerClick() {
      Vector3 tInputPos = numInput.RectTransform.InverseTransformPoint(Input.mousePosition);
      bool tInput = numInput.RectTransform.rect.Contains(tInputPos);
      if (tInput) return;
      Vector3 tNumpadPos = numpad.RectTransform.InverseTransformPoint(Input.mousePosition);
      bool tNumpad = numpad.RectTransform.rect.Contains(tNumpadPos);
      if (tNumpad) return;
      numInput.CancelInput();
      if (isTableOpened) HideAnimNumpad();
    }


    protected void SetInputValues( float? min, float? max, float? value) {
      // Null arguments are passed straight through to SilentUpdate.
      numInput.SilentUpdate(min, max, value);
    }

    protected void ToggleInputValues() {
      SetInputValues(numInput.Min, numInput.Max, numInput.Value);
    }

    protected override void Start() {
      base.Start();
      RectTransform tTableToggleBtnRect = tableToggleBtn.transform as RectTransform;
      // The stops are rounded to whole units, matching the integer steps of Animate. Example:
      // panel y 0, panel height 800, toggle button height 100 gives startInputY = -700.
      startInputY = Mathf.Round(inputArea.localPosition.y - inputArea.sizeDelta.y + tTableToggleBtnRect.sizeDelta.y);
      // Example: panel y 0, input height 120, numpad height 400 gives split stop 0 - 60 + 10 - 400
      // = -450, main stop 0 - 120 - 400 = -520 and numpad stop 0.
      splitTableAnimY = Mathf.Round(inputArea.localPosition.y - numInput.RectTransform.sizeDelta.y / 2 + 10 - numpad.RectTransform.sizeDelta.y);
      mainTableAnimY = Mathf.Round(inputArea.localPosition.y - numInput.RectTransform.sizeDelta.y - numpad.RectTransform.sizeDelta.y);
      numpadAnimY = Mathf.Round(inputArea.localPosition.y);
  
      // Snaps the panel to the closed stop at once and clears every flag before the buttons are
      // wired.
      HideInput();
      gearBtn.onClick.AddListener(OnGearBtnClick);
      editBtn.onClick.AddListener(OnEditBtnClick);
      wireframeBtn.onClick.AddListener(OnWireframeBtnClick);
      splitBtn.onClick.AddListener(OnToggleSplitMode);
      singleBtn.onClick.AddListener(OnToggleSplitMode);
      shareBtn.onClick.AddListener(OnShareBtnClick);
    }

    protected void Update() {
      // Each branch clears its own flag once the panel is within 0.1 of endInputY. Because both
      // positions are whole numbers, the panel then sits exactly on the stop.
      if (showAnimState) {
        if (!IsAnimationValid()) {
          showAnimState = false;
          return;
        }
        Animate();
      } else if (hideAnimState) {
        if ( !IsAnimationValid()) {
          hideAnimState = false;
          return;
        }
        Animate();
      }
    }

    private void ShowAnimTable() {
      Debug.Log("MainScreenView::ShowAnimTable");
      isTableOpened = true;
      showAnimState = true;
      hideAnimState = false;
      // The table stop depends on the mode: the split table uses splitTableAnimY and the single
      // table uses mainTableAnimY.
      endInputY = isSplitMode ? splitTableAnimY : mainTableAnimY;
    }

    private void ShowAnimNumpad() {
      Debug.Log("MainScreenView::ShowAnimNumpad");
      isNumpadOpened = true;
      isTableOpened = true;
      showAnimState = true;
      hideAnimState = false;
      // The numpad stop is the same in both modes.
      endInputY = numpadAnimY;

    }

    private void HideAnimTable() {
      Debug.Log("MainScreenView::HideAnimTable");
      // Unlike HideAnimNumpad, this also clears isTableOpened and returns the panel all the way to
      // the closed stop.
      numInput.CancelInput();
      isTableOpened = false;
      showAnimState = false;
      hideAnimState = true;
      endInputY = startInputY;
    }

    private void HideAnimNumpad() {
      Debug.Log("MainScreenView::HideAnimNumpad");
      numInput.CancelInput();
      isNumpadOpened = false;
      showAnimState = false;
      hideAnimState = true;
      // Goes back down only to the table stop and leaves isTableOpened set, so the table stays
      // open.
      endInputY = isSplitMode ? splitTableAnimY : mainTableAnimY;
    }

    private void HideInput() {
      Debug.Log("MainScreenView::HideInput");
      // Moves the panel instantly, with no easing, unlike the anim methods.
      inputArea.localPosition = new Vector3(inputArea.localPosition.x, startInputY, inputArea.localPosition.z);
      showAnimState = false;
      hideAnimState = false;
      isTableOpened = false;
      isNumpadOpened = false;
    }

    private bool IsAnimationValid() {
      return Mathf.Abs(inputArea.localPosition.y - endInputY) > 0.1f;
    } 
    /// <summary>
    /// Eases a fixed fraction of the remaining distance per frame. For example, at 60 fps 15/60 =
    /// 0.25 of the gap is covered each frame. Rounding to whole units, y towards the target so
    /// every step moves, lets the 0.1 check in IsAnimationValid end the motion.
    /// </summary>
    private void Animate() {
      Vector3 curPos = inputArea.localPosition;
      Vector3 tEndPos = curPos;
      tEndPos.y = endInputY;
      Vector3 nextPos = Vector3.Lerp(curPos, tEndPos, Time.deltaTime * 15);
      nextPos = new Vector3(Mathf.Round(nextPos.x), endInputY > curPos.y ? Mathf.Ceil(nextPos.y) : Mathf.Floor(nextPos.y), Mathf.Round(nextPos.z));
      inputArea.localPosition = nextPos;
    }

    private void ToggleMenuVisibility() {
      bool tVisible = !buttonContainer.gameObject.activeSelf;
      SetMenuVisibility(tVisible);
      // Showing starts the 5-second auto-hide timer. Hiding calls StopAllCoroutines, which stops
      // every coroutine on this component, the share coroutine included, not only the timer.
      if ( tVisible ) StartCoroutine(HideMenuAfterDelay());
      else StopAllCoroutines();
    }

    private void SetMenuVisibility(bool value) {
      buttonContainer.gameObject.SetActive(value);
    }

    private void ToggleSplitMode() {
      isSplitMode = !isSplitMode;
      // Entering split mode hides the menu and stops its timer. Leaving split mode shows the menu
      // without starting a timer, so it stays up until the gear is pressed.
      SetMenuVisibility(!isSplitMode);
      splitBtn.gameObject.SetActive(!isSplitMode);
      singleBtn.gameObject.SetActive(isSplitMode);
      if ( isSplitMode ) {
        splitTable.Show();
        mainTable.Hide();
      } else {
        splitTable.Hide();
        mainTable.Show();
      }
      // If the panel is open, it is retargeted to the table stop of the new mode, even when it was
      // at the numpad stop.
      if ( isTableOpened ) {
        ShowAnimTable();
      }
      if ( isSplitMode ) {
        StopAllCoroutines();
      }
      dispatcher.Dispatch(ON_TOGGLE_SPLIT_EVENT);
    }

    private void ToggleTableShow() {
      isTableOpened = !isTableOpened;
      if (isTableOpened) {
        ShowAnimTable();
      } else {
        HideAnimTable(); ;
      }
    }

    private void OnFatValueChanged(float value) {
      // Fat edits reach listeners only while the panel is open.
      if (!isTableOpened) return;
      dispatcher.Dispatch(ON_POS_FAT_CHANGED_EVENT, value);
    }

    private void OnGearBtnClick() {
      ToggleMenuVisibility();
    }

    private IEnumerator HideMenuAfterDelay() {
      yield return new WaitForSeconds(5);
      SetMenuVisibility(false);
    }

    private void OnEditBtnClick() {
      dispatcher.Dispatch(ON_EDIT_BTN_CLICK_EVENT);
    }

    private void OnWireframeBtnClick() {
      dispatcher.Dispatch(ON_TOGGLE_WIREFRAME_EVENT);

    }

    private void OnToggleSplitMode() {
      ToggleSplitMode();
    }

    private void OnShareBtnClick() {
      StartCoroutine(TakeSSAndShare());
    }

    public void OnTableToggleBtnClick()
    {
      ToggleTableShow();
    }

    public void OnTableToggleBtnStartDrag()
    {
      // InverseTransformVector ignores the panel's own position. The converted pointer y therefore
      // does not shift as the panel moves, which keeps the deltas consistent.
      Vector3 mPos = inputArea.InverseTransformVector(Input.mousePosition);
      startDragPointY = mPos.y;
    }

    public void OnTableToggleBtnDrag()
    {
      showAnimState = false;
      hideAnimState = false;
      Vector3 mPos = inputArea.InverseTransformVector(Input.mousePosition);
      // Example: the pointer y goes from 300 to 340, so shift is -40 and the panel rises by 40,
      // following the pointer.
      float shift = startDragPointY - mPos.y;
      Vector3 curPos = inputArea.localPosition;
      float yPos = inputArea.localPosition.y - shift;
      if (isSplitMode)
      {
        // In split mode the panel can be dragged up to the numpad stop; in single mode it is
        // capped at the main table stop.
        yPos = Mathf.Clamp(yPos, startInputY, numpadAnimY);
      }
      else
      {
        yPos = Mathf.Clamp(yPos, startInputY, mainTableAnimY);
      }
      inputArea.localPosition = new Vector3(curPos.x, yPos, curPos.z);
      startDragPointY = mPos.y;
    }

    public void OnTableToggleBtnEndDrag()
    {
      float yPos = inputArea.localPosition.y; 
      // The panel snaps to whichever of the two stops around the release point is nearer. Example:
      // stops -700 and -520 give a middle of -610, so a release at -650 closes the panel and one
      // at -600 opens the table.
      if ( yPos >= startInputY && yPos <= mainTableAnimY && !isSplitMode)
      {
        float middle = startInputY + (mainTableAnimY - startInputY) / 2;
        if ( middle > yPos )
        {
          HideAnimTable();
        }
        else
        {
          ShowAnimTable();
        }
      }
      else if (yPos >= startInputY && yPos <= splitTableAnimY && isSplitMode)
      {
        float middle = startInputY + (splitTableAnimY - startInputY) / 2;
        if ( middle > yPos )
        {
          HideAnimTable();
        }
        else
        {
          ShowAnimTable();
        }
      }
      else if (yPos >= splitTableAnimY && isSplitMode)
      {
        float middle = splitTableAnimY + (numpadAnimY - splitTableAnimY) / 2;
        if ( middle > yPos )
        {
          HideAnimNumpad();
        }
        else
        {
          ShowAnimNumpad();
        }
      }
    }

    public void OnCloseTableBtnClick()
    {
      // HideAnimNumpad cancels the input again; the panel returns to the table stop, not to the
      // closed one.
      numInput.CancelInput();
      HideAnimNumpad();
    }

    private IEnumerator TakeSSAndShare() {
      // The first wait lets the current frame finish before the menu and gear are hidden. The
      // second wait means ReadPixels reads a fully rendered frame without them.
      yield return new WaitForEndOfFrame();
      buttonContainer.gameObject.SetActive(false);
      gearBtn.gameObject.SetActive(false);
      yield return new WaitForEndOfFrame();
      Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
      ss.ReadPixels(new Rect(0,0,Screen.width, Screen.height), 0, 0);
      ss.Apply();
      string filePath = Path.Combine(Application.temporaryCachePath, "shared_img.png");
      // Every share writes to the same temporary file name, so it replaces the previous
      // screenshot.
      File.WriteAllBytes(filePath, ss.EncodeToPNG());

      // Frees the texture once its PNG bytes are written.
      Destroy(ss);

      new NativeShare().AddFile(filePath)
                        .Share();
      // The controls are re-enabled right after Share() is called.
      buttonContainer.gameObject.SetActive(true);
      gearBtn.gameObject.SetActive(true);
    }

    private void OnUpgradeVersion() {
      dispatcher.Dispatch(ON_UPGRADE_BTN_CLICK_EVENT);
    }
  }
}
