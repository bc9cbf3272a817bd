/*
 * Holds one sub-item of a proofing item: an id, a ProofingSubItemType, two reference ids, a text
 * given as key plus arguments, an array of DProofingSubItemButton and a free-form string. Apart
 * from plain get/set properties, it only overrides ToString, which hands the instance to
 * ToStringSupport.
 */
using System;
using System.Diagnostics;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
  public class DProofingSubItem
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

    ProofingSubItemType m_type;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ProofingSubItemType Type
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
    /// ReferenceId and ReferenceButtonId are stored as plain strings; nothing in this class checks
    /// that they match any other item or button.
    /// </summary>
    string m_referenceId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string ReferenceId
    {
      [DebuggerStepThrough]
      get
      {
        return m_referenceId;
      }
      [DebuggerStepThrough]
      set
      {
        m_referenceId = value;
      }
    }

    string m_referenceButtonId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string ReferenceButtonId
    {
      [DebuggerStepThrough]
      get
      {
        return m_referenceButtonId;
      }
      [DebuggerStepThrough]
      set
      {
        m_referenceButtonId = value;
      }
    }

    /// <summary>
    /// Text is carried as a key with a separate argument array in TextArgs, mirroring the title and
    /// introduction fields of DProofingItem.
    /// </summary>
    string m_textKey;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string TextKey
    {
      [DebuggerStepThrough]
      get
      {
        return m_textKey;
      }
      [DebuggerStepThrough]
      set
      {
        m_textKey = value;
      }
    }

    string[] m_textArgs;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string[] TextArgs
    {
      [DebuggerStepThrough]
      get
      {
        return m_textArgs;
      }
      [DebuggerStepThrough]
      set
      {
        m_textArgs = value;
      }
    }

    /// <summary>
    /// Null until assigned; the class neither creates an empty array nor checks the buttons it is
    /// given.
    /// </summary>
    DProofingSubItemButton[] m_buttons;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public DProofingSubItemButton[] Buttons
    {
      [DebuggerStepThrough]
      get
      {
        return m_buttons;
      }
      [DebuggerStepThrough]
      set
      {
        m_buttons = value;
      }
    }

    /// <summary>
    /// Unstructured extra string; the class imposes no format on it.
    /// </summary>
    string m_additionalData;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string AdditionalData
    {
      [DebuggerStepThrough]
      get
      {
        return m_additionalData;
      }
      [DebuggerStepThrough]
      set
      {
        m_additionalData = value;
      }
    }
    #endregion Properties

    /// <summary>
    /// Builds a new ToStringSupport on each call and returns what it produces for this instance, so
    /// debug output follows that helper's rules rather than a field list written here.
    /// </summary>
    public override string ToString()
    {
      return new ToStringSupport().ToString(this);
    }
  }
}
