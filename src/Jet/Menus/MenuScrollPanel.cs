namespace Jet.Menus
{
  /// <summary>
  /// The scroll panel, under the name its callers use; all its work is in MenuScrollPanelOLD.
  /// </summary>
  public class MenuScrollPanel : MenuScrollPanelOLD
  {
  }
}
