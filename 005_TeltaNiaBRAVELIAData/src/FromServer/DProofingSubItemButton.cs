/*
 * Plain data for one button in a button list: an Id, a text key, an image string, a
 * ProofingSubItemButtonType, Enabled and Selected flags and an integer point value, with ToString
 * built by ToStringSupport.
 */
using System.Diagnostics;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
	/// <summary>
	/// The type DProofingSubItemButton is the button inside a BUTTON_LIST.
	/// </summary>
	public class DProofingSubItemButton
	{
		#region Members

		private string zId;
		/// <summary>
		/// Here DebuggerBrowsable sits on each property rather than on its field, so the debugger
		/// hides the properties and shows the z-prefixed fields instead.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public string Id { [DebuggerStepThrough] get { return this.zId; } [DebuggerStepThrough] set { this.zId = value; } }

		private string zTextKey;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public string TextKey { [DebuggerStepThrough] get { return this.zTextKey; } [DebuggerStepThrough] set { this.zTextKey = value; } }

		private string zImage;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public string Image { [DebuggerStepThrough] get { return this.zImage; } [DebuggerStepThrough] set { this.zImage = value; } }

		private ProofingSubItemButtonType zType;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public ProofingSubItemButtonType Type { [DebuggerStepThrough] get { return this.zType; } [DebuggerStepThrough] set { this.zType = value; } }

		/// <summary>
		/// Enabled, Selected and Points default to false, false and 0 until set, and nothing ties
		/// Selected to Enabled.
		/// </summary>
		private bool zEnabled;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool Enabled { [DebuggerStepThrough] get { return this.zEnabled; } [DebuggerStepThrough] set { this.zEnabled = value; } }

		private bool zSelected;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool Selected { [DebuggerStepThrough] get { return this.zSelected; } [DebuggerStepThrough] set { this.zSelected = value; } }

		/// <summary>
		/// Points takes any int, negative values included; no range is checked.
		/// </summary>
		private int zPoints;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int Points { [DebuggerStepThrough] get { return this.zPoints; } [DebuggerStepThrough] set { this.zPoints = value; } }

		#endregion Members

		public override string ToString()
		{
			return new ToStringSupport().ToString(this);
		}
	}
}
