/*
 * Describes proofing items as plain object graphs. DProofingItemDataFS holds an array of
 * DProofingItem. Each item holds an id, a ProofingItemType, title and introduction texts each
 * given as a key with an argument array, and an array of DProofingSubItem. None of these classes
 * declare constructors or XML attributes, so every field starts as null or its type's default
 * until assigned.
 */
using System.Diagnostics;

using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
  /// <summary>
  /// Result wrapper whose only own data is Items; its other fields come from
  /// BasicDataOutFS&lt;DProofingItemDataFS&gt;.
  /// </summary>
  public class DProofingItemDataFS : BasicDataOutFS<DProofingItemDataFS>, IBasicDataOutFS, IBaseSerializableData
  {
    #region Properties
    /// <summary>
    /// Null until assigned, so readers must handle a missing array as well as an empty one.
    /// </summary>
    DProofingItem[] m_items;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public DProofingItem[] Items
    {
      [DebuggerStepThrough]
      get
      {
        return m_items;
      }
      [DebuggerStepThrough]
      set
      {
        m_items = value;
      }
    }
    #endregion Properties

    string IBaseSerializableData.Serialize(ICryptoEngine _CryptoEngine)
    {
      throw new System.Exception("The method or operation is not implemented.");
    }
  }



  /// <summary>
  /// One proofing item, grouping its DProofingSubItem entries under a shared id and type.
  /// </summary>
  public class DProofingItem
  {
    #region Properties
    string m_id;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string Id
    {
      [DebuggerStepThrough]
      get
      {
        return m_id;
      }
      [DebuggerStepThrough]
      set
      {
        m_id = value;
      }
    }

    ProofingItemType m_type;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ProofingItemType Type
    {
      [DebuggerStepThrough]
      get
      {
        return m_type;
      }
      [DebuggerStepThrough]
      set
      {
        m_type = value;
      }
    }

    /// <summary>
    /// Title text is passed as a key plus separate arguments in TitleTextArgs rather than as
    /// finished text, and either may be null on its own.
    /// </summary>
    string m_titleTextKey;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string TitleTextKey
    {
      [DebuggerStepThrough]
      get
      {
        return m_titleTextKey;
      }
      [DebuggerStepThrough]
      set
      {
        m_titleTextKey = value;
      }
    }

    string[] m_titleTextArgs;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string[] TitleTextArgs
    {
      [DebuggerStepThrough]
      get
      {
        return m_titleTextArgs;
      }
      [DebuggerStepThrough]
      set
      {
        m_titleTextArgs = value;
      }
    }

    /// <summary>
    /// Introduction text follows the same key-plus-arguments pairing as the title.
    /// </summary>
    string m_introductionTextKey;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string IntroductionTextKey
    {
      [DebuggerStepThrough]
      get
      {
        return m_introductionTextKey;
      }
      [DebuggerStepThrough]
      set
      {
        m_introductionTextKey = value;
      }
    }

    string[] m_introductionTextArgs;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string[] IntroductionTextArgs
    {
      [DebuggerStepThrough]
      get
      {
        return m_introductionTextArgs;
      }
      [DebuggerStepThrough]
      set
      {
        m_introductionTextArgs = value;
      }
    }

    /// <summary>
    /// Sub-items are kept in the order given; null means no array was assigned.
    /// </summary>
    DProofingSubItem[] m_subItems;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public DProofingSubItem[] SubItems
    {
      [DebuggerStepThrough]
      get
      {
        return m_subItems;
      }
      [DebuggerStepThrough]
      set
      {
        m_subItems = value;
      }
    }
    #endregion Properties
  }
}
