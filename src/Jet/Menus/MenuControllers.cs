namespace Jet.Menus
{
  /// <summary>
  /// The touches the menus read, polled once a Process.
  /// </summary>
  public class MenuControllers
  {
    private static TouchData[]  s_TouchData = new TouchData[] { new TouchData(), new TouchData(), new TouchData(), new TouchData() };

    public static void UpdateInput()
    {
      InputUtils.PollTouchData(s_TouchData);
    }

    public static TouchData GetTouchData(int index)
    {
      return s_TouchData[index];
    }
  }
}
