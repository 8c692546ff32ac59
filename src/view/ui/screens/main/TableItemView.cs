/*
 * One table row. It keeps a raw value and a "possible" value, colors each text through
 * ColorStrategy, and renders both with a unit format looked up by key. Init takes the label and
 * value texts authored on the text fields as their translation keys, so it must run before
 * Localize or MsrmSystem.
 */
namespace calrabex.view.ui.screens.main {
  using UnityEngine;
  using UnityEngine.UI;

  public class TableItemView : MonoBehaviour{
    [Header("Text")]
    [SerializeField]
    protected Text labelTF;
    [SerializeField]
    protected Text valueTF;
    [SerializeField]
    protected Text valuePosTF;
    [SerializeField]
    protected string format;

    protected string lblTransKey;
    protected string valueTransKey;

    private float valueRaw = 0;
    private float valuePosRaw = 0;

    private string msrmSystem;
    protected string msrmTransFormat = string.Empty;

    public virtual float Value {
      get {
        return valueRaw;
      }
      set {
        valueRaw = value;
        // ColorStrategy must be set before this runs (Init does that), or GetColor throws
        // NullReferenceException.
        valueTF.color = ColorStrategy.GetColor(value);
        Localize();
      }
    }
    public float ValuePossible {
      get {
        return valuePosRaw;
      }
      set {
        valuePosRaw = value;
        valuePosTF.color = ColorStrategy.GetColor(value);
        Localize();
      }
    }
    public string MsrmSystem {
      get {
        return msrmSystem;
      }
      set {
        msrmSystem = value;
        // The key is the value text's key plus "_" plus the system: a key "k" with "imperial"
        // looks up "k_imperial". Only this setter refreshes the format that Localize uses.
        msrmTransFormat = helper.Localizator.GetByKey(valueTransKey + "_" + value);
      }
    }
    public IColorStrategy ColorStrategy { get; set; }

    public virtual void Init() {
      ColorStrategy = new DefaultColorStrategy();
      lblTransKey = labelTF.text;
      valueTransKey = valueTF.text;
    }
    public virtual void Localize() {
      labelTF.text = helper.Localizator.GetByKey(lblTransKey);
      valueTF.text = GetValueStr(Value);
      // valuePosTF may be left unassigned in the inspector; Unity's object-to-bool check then
      // skips the possible value.
      if ( valuePosTF ) {
        valuePosTF.text = GetValueStr(ValuePossible);
      }
    }

    protected virtual string GetValueStr(float value) {
      // The localized format places the converted number at {0}.
      return string.Format(msrmTransFormat, ValueToString(value));
    }

    /// <summary>
    /// Values without a unit (BMI, fat share) print the same in every system.
    /// </summary>
    protected virtual string ValueToString(float value) {
      return helper.MeasurementExtension.ToLocaleString(value, format);
    }

  }
}
