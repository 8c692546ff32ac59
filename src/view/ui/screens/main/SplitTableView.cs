/*
 * Split variant of the results table that adds a write-only "possible" setter for each row. The
 * value is drawn in the row's second text field, beside the measured value.
 */
namespace calrabex.view.ui.screens.main {
  using controller;
  using UnityEngine;

  public class SplitTableView : MainTableView {
    [SerializeField]
    protected GameObject gfxPro;

    public float BmiPos {
      set {
        bmi.ValuePossible = value;
      }
    }
    public float FatPos {
      set {
        fat.ValuePossible = value;
      }
    }
    public float HeightPos {
      set {
        height.ValuePossible = value;
      }
    }
    public float WeightPos {
      set {
        weight.ValuePossible = value;
      }
    }
    public float WaistPos {
      set {
        waist.ValuePossible = value;
      }
    }
    public float NeckPos {
      set {
        neck.ValuePossible = value;
      }
    }
    public float HipPos {
      set {
        hip.ValuePossible = value;
      }
    }

    public override void UpdateVersion(string value) {
      // Only calls the base, so version handling is the same as in MainTableView.
      base.UpdateVersion(value);
    }
  }

}
