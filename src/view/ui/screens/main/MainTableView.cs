/*
 * Table of seven measurement rows whose write-only properties pass values straight to the row
 * views. Sex chooses the fat row's color strategy, the measurement system is pushed to every row,
 * and Show/Hide also toggle a separate graphics object. SplitTableView extends it with a
 * "possible" value for each row.
 */
namespace calrabex.view.ui.screens.main {
  using controller;
  using helper;
  using UnityEngine;
  using static calrabex.view.ui.screens.main.TableItemView;

  public class MainTableView:BaseView{
    protected string prevMsrmSystem;
    protected string curMsrmSystem;

    [SerializeField]
    protected TableItemView bmi;
    [SerializeField]
    protected FatTableItemView fat;
    [SerializeField]
    protected TableLengthItemView height;
    [SerializeField]
    protected TableWeightItemView weight;
    [SerializeField]
    protected TableLengthItemView waist;
    [SerializeField]
    protected TableLengthItemView neck;
    [SerializeField]
    protected TableLengthItemView hip;
    [SerializeField]
    protected GameObject gfx;

    protected string version;

    /// <summary>
    /// Must be set after Init, because fat.Init replaces the strategy with DefaultColorStrategy.
    /// </summary>
    public string Sex {
      set {
        // Only exactly "m" chooses the male strategy; any other value, null included, chooses the
        // female one.
        if ( value == "m") {
          fat.ColorStrategy = new FatMailColorStrategy();
        } else {
          fat.ColorStrategy = new FatFemailColorStrategy();
        }
      }
    }
    public float Bmi {
      set {
        bmi.Value = value;
      }
    }
    public float Fat {
      set {
        fat.Value = value;
      }
    }
    public float FatRange {
      set {
        fat.Range = value;
      }
    }
    public float Height {
      set {
        height.Value = value;
      }
    }
    public float Weight {
      set {
        weight.Value = value;
      }
    }
    public float Waist {
      set {
        waist.Value = value;
      }
    }
    public float Neck {
      set {
        neck.Value = value;
      }
    }
    public float Hip {
      set {
        hip.Value = value;
      }
    }
    public string MsrmSystem {
      get {
        return curMsrmSystem;
      }
      set {
        prevMsrmSystem = curMsrmSystem;
        curMsrmSystem = value;
        // Each row then looks up its unit format for the new system.
        UpdateItemsMsrmSystem();
      }
    }

    public override void Init() {
      bmi.Init();
      // Set after bmi.Init, because TableItemView.Init resets ColorStrategy to the default. The
      // fat row keeps the default until Sex is set.
      bmi.ColorStrategy = new BMIColorStrategy();
      fat.Init();
      height.Init();
      weight.Init();
      waist.Init();
      neck.Init();
      hip.Init();
    }

    public override void Show() {
      base.Show();
      gfx.SetActive(true);
    }
    public override void Hide() {
      base.Hide();
      gfx.SetActive(false);
    }

    public virtual void UpdateVersion(string value) {
      // Stored only; neither this class nor SplitTableView reads it.
      version = value;
    }

    public void Localize() {
      // Each row redraws its label and its values with its current format.
      bmi.Localize();
      fat.Localize();
      height.Localize();
      weight.Localize();
      waist.Localize();
      neck.Localize();
      hip.Localize();
    }

    protected virtual void UpdateItemsMsrmSystem() {
      bmi.MsrmSystem = curMsrmSystem;
      fat.MsrmSystem = curMsrmSystem;
      height.MsrmSystem = curMsrmSystem;
      weight.MsrmSystem = curMsrmSystem;
      waist.MsrmSystem = curMsrmSystem;
      neck.MsrmSystem = curMsrmSystem;
      hip.MsrmSystem = curMsrmSystem;
    }
  }
}
