using System.ComponentModel;


namespace TeltaNia.PasswordManager.WindowsClient.Common.Util
{
  // Represents the class that provides data for the dpiChanged event.
  public class DpiChangedEventArgs
    : CancelEventArgs
  {
    /// <summary>
    /// Scaling before the change; DeviceDpiNew holds the value after it. Because the class derives
    /// from CancelEventArgs, a handler can set Cancel.
    /// </summary>
    public Dpi DeviceDpiOld { get; }
    public Dpi DeviceDpiNew { get; }


    // Initializes a new instance of the DpiChangedEventArgs class.
    public DpiChangedEventArgs(Dpi oldDpi, Dpi newDpi)
    {
      DeviceDpiOld = oldDpi;
      DeviceDpiNew = newDpi;
    }


    public override string ToString()
    {
      return $"was: {DeviceDpiOld}, now: {DeviceDpiNew}";
    }
  }


  /// <summary>
  /// Horizontal and vertical dots per inch as a pair; the values are read-only after construction.
  /// </summary>
  public class Dpi
  {
    public int X { get; }
    public int Y { get; }

    public Dpi(int x, int y)
    {
      X = x;
      Y = y;
    }
  }
}
