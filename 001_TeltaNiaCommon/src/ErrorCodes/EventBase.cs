/*
 * Pairs an error code and description, passed to ErrorCode, with four event strings: source, ID,
 * sub-ID and state. Only subclasses can set these strings, either through the full constructor or
 * later through the protected setters, while other code can only read them.
 */
using System.Diagnostics;
using TeltaNia.Common.ErrorCodes;
using TeltaNia.Common.Exceptions;

namespace TeltaNia.Common.ErrorCodes
{
  /// <summary>
  /// Base for error codes that also carry event data; every instance is tied to
  /// IdExceptions.DalneNorException through the base constructor, so event codes always report
  /// under that one exception category.
  /// </summary>
  public class EventBase : ErrorCode
  {
    string eventId;
    string eventState;
    string eventSubId;
    string source;

    /// <summary>
    /// The source comes first here, before the code, so watch the argument order in subclass calls;
    /// values go through the protected setters.
    /// </summary>
    protected EventBase(string _Source, string _code, string _EventID, string _EventSubID, string _EventState, string _description) : base(_code, _description, IdExceptions.DalneNorException)
    {
      this.EventID = _EventID;
      this.EventState = _EventState;
      this.EventSubID = _EventSubID;
      this.Source = _Source;
    }

    /// <summary>
    /// All four event fields stay null unless a subclass assigns them afterwards.
    /// </summary>
    protected EventBase(string _code, string _description) : base(_code, _description, IdExceptions.DalneNorException)
    {
    }

    #region Properties

    public string EventID
    {
      // DebuggerStepThrough makes the debugger step over these plain accessors.
      [DebuggerStepThrough]
      get
      {
        return eventId;
      }
      [DebuggerStepThrough]
      protected set
      {
        eventId = value;
      }
    }

    public string EventState
    {
      [DebuggerStepThrough]
      get
      {
        return eventState;
      }
      [DebuggerStepThrough]
      protected set
      {
        eventState = value;
      }
    }

    public string EventSubID
    {
      [DebuggerStepThrough]
      get
      {
        return eventSubId;
      }
      [DebuggerStepThrough]
      protected set
      {
        eventSubId = value;
      }
    }

    public string Source
    {
      [DebuggerStepThrough]
      get
      {
        return source;
      }
      [DebuggerStepThrough]
      protected set
      {
        source = value;
      }
    }
    #endregion
  }
}
