/*
 * Weight row that converts with WeightToImperialSystem before formatting when the system is
 * exactly "imperial", and formats the raw value otherwise.
 */
namespace calrabex.view.ui.screens.main {
  using helper;

  public class TableWeightItemView : TableItemView {

    protected override string ValueToString(float value) {
      if (MsrmSystem == "imperial") {
        return value.WeightToImperialSystem().ToLocaleString(format);
      }
      return value.ToLocaleString(format);
    }

  }
}
