/*
 * Length row that prints imperial values as feet and inches, for example 5 and 7 as 5'07, padding
 * inches below 10 with a leading zero. Every other system uses the plain locale formatter.
 */
namespace calrabex.view.ui.screens.main {
  using helper;

  public class TableLengthItemView : TableItemView{

    protected override string ValueToString(float value) {
      if (MsrmSystem == "imperial") {
        float feet = value.LengthToFoot();
        float inch = value.LengthToInch(100f);
        return feet + "'" + (inch > 9 ? inch.ToString() : "0" + inch);
      }
      return value.ToLocaleString(format);
    }
  }
}
