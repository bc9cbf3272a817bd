using System;
using log4net;


namespace TeltaNia.Common.Logging.CustomAppender
{
  /// <summary>
  /// Handles changing the Filename in the RollingFileAppender.
  /// In the end we'll want to revert back to what the original had
  /// so this implements IDisposable and I wrote a Destructor, just to be extra sure.
  /// </summary>
  public class MultiLogfileUtil : IDisposable
  {
    const string TagName = "TagF1";


    private DynamicNameTag zDynamicNameTag;
    private string zFilename;
    private string zFilenameSaved;


    public DynamicNameTag DynamicNameTag
    {
      get { return this.zDynamicNameTag; }
      private set { this.zDynamicNameTag = value; }
    }

    public string Filename
    {
      get { return this.zFilename; }
      private set { this.zFilename = value; }
    }

    public string FilenameSaved
    {
      get { return this.zFilenameSaved; }
      private set { this.zFilenameSaved = value; }
    }

    public MultiLogfileUtil(DynamicNameTag _DynamicNameTag, string _Filename)
    {
      this.DynamicNameTag = _DynamicNameTag;
      // A null name becomes an empty string, and surrounding spaces are trimmed.
      string lFilename = (_Filename ?? "").Trim();    //DO NOT apply ".ToLower()" !!!  It could be a user-input value that ends up in the Filename.!!!
      // Keep the value this thread already had under the key, even null, so it can be put back.
      // Nested instances on one thread must be disposed in reverse order, or an outer name is
      // restored too early.
      this.FilenameSaved = ThreadContext.Properties[this.DynamicNameTag.ToString()] as string;

      ThreadContext.Properties[this.DynamicNameTag.ToString()] = lFilename;
    }

    /// <remarks>
    /// Implements IDisposable.
    /// Do not make this method virtual.
    /// A derived class should not be able to override this method.
    /// </remarks>
    public void Dispose()
    {
      Dispose(true);
      // The restore has already been done, so the finalizer does not need to run.
      System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Dispose(bool _CalledFromApplication) executes in two distinct scenarios.
    /// If _CalledFromApplication  is true, then the method was called directly or indirectly by a user's code.
    /// Cleanup of all managed/unmanaged resources is executed.
    /// 
    /// If _CalledFromApplication  is false, then the method has been called by the runtime from inside the destructor
    /// and should not reference other objects.
    /// Cleanup of unmanaged resources only is executed to avoid problems cleaning up resources that were already collected.
    /// </summary>
    /// <param name="_CalledFromApplication"></param>
    /// <remarks>
    /// NEVER allow exceptions to escape from a Dispose method
    /// </remarks>
    protected virtual void Dispose(bool _CalledFromApplication)
    {
      try
      {
        if (_CalledFromApplication)
        {
          // Restore only on an explicit Dispose. ThreadContext properties belong to one thread,
          // and the finalizer runs on another thread, so it would change the wrong context.
          ThreadContext.Properties[this.DynamicNameTag.ToString()] = this.FilenameSaved;
        }
      }
      catch
      { }
    }

    ~MultiLogfileUtil()
    {
      Dispose(false);
      //Do not write code here. The runtime will never know when this runs.
    }

    private static readonly IALog Logger = ALogManager.GetLogger(typeof(MultiLogfileUtil));
  }
}
