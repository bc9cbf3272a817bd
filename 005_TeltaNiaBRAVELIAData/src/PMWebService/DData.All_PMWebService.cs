/*
 * Defines data-holder classes for a web-service exchange, grouped into related sets whose names
 * end in Fc, FC, Fs or FS. The classes carry values and do not call one another. Every class
 * passes its own type as the type argument of its generic base: BaseSerializableData, or
 * BasicDataOutFS for two challenge-response classes. Every list getter, and the ReferenceId and
 * both Alfa getters, create and store an empty value on first read, so they never return null; all
 * other getters may. Only the two challenge classes that hold a list override ToString, and each
 * appends its challenge list after the base text.
 */
using System;
using System.Collections.Generic;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.BRAVELIA.Data.FromServer;

// ReSharper disable All

namespace TeltaNia.BRAVELIA.Data.PMWebService {
	#region DChallengeResponsePreFs
	/// <summary>
	/// Carries a challenge list with a language id, a screen number, a screen count and additional
	/// text. Only this class and DChallengeResponsePostFs derive from BasicDataOutFS instead of
	/// BaseSerializableData.
	/// </summary>
	public class DChallengeResponsePreFs : BasicDataOutFS<DChallengeResponsePreFs> {
		#region Members
		/// <summary>
		/// DebuggerBrowsable(Never) hides the backing field from the debugger's variable views, so
		/// only the property appears there. Every explicit backing field in this document carries
		/// the same attribute.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private List<Challenge> zChallengeList;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string zLanguageId;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int zScreenNumber;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int zNumberOfScreens;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string zAdditionalData;
		#endregion
		#region overrides
		/// <summary>
		/// Walks ChallengeList through the property, not the field, so a null list gives an empty
		/// section instead of an exception. As a side effect, that read stores a new empty list on
		/// the object. Only the challenges are added by this override; LanguageId, ScreenNumber,
		/// NumberOfScreens and AdditionalData are left to whatever base.ToString renders.
		/// </summary>
		public override string ToString() {
			var zTsuChallengeList = new ToStringUtil("ChallengeList");
			foreach (var zChallenge in ChallengeList) {
				zTsuChallengeList.Add(zChallenge);
			}
			// String concatenation calls ToString on zTsuChallengeList, so with two challenges the
			// result is the base text, a comma, then the ToStringUtil rendering labelled
			// ChallengeList holding both entries.
			return base.ToString() + "," + zTsuChallengeList;
		}
		#endregion
		#region properties
		/// <summary>
		/// The getter never returns null. On the first read after construction, or after null is
		/// assigned, it creates an empty list and keeps it, so callers may Add without a check. The
		/// setter stores the caller's list reference as given, so later changes through either
		/// reference are shared.
		/// </summary>
		public List<Challenge> ChallengeList {
			// DebuggerStepThrough makes the debugger step over this accessor instead of into it.
			// Every explicit accessor in this document carries the attribute; the Pin
			// auto-properties do not.
			[System.Diagnostics.DebuggerStepThrough]
			get { return zChallengeList ?? (zChallengeList = new List<Challenge>()); }
			[System.Diagnostics.DebuggerStepThrough]
			set { zChallengeList = value; }
		}
		/// <summary>
		/// LanguageId and AdditionalData have no fallback, unlike ChallengeList, so they read null
		/// until set.
		/// </summary>
		public string LanguageId {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zLanguageId; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zLanguageId = value; }
		}
		/// <summary>
		/// ScreenNumber and NumberOfScreens are plain ints that start at 0, and no range or
		/// ordering between them is enforced here.
		/// </summary>
		public int ScreenNumber {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zScreenNumber; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zScreenNumber = value; }
		}
		public int NumberOfScreens {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zNumberOfScreens; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zNumberOfScreens = value; }
		}
		public string AdditionalData {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zAdditionalData; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zAdditionalData = value; }
		}
		#endregion
	}
	#endregion
	#region DChallengeResponsePostFc
	/// <summary>
	/// Carries the challenge questions and answers given by the user.
	/// </summary>
	public class DChallengeResponsePostFc : BaseSerializableData<DChallengeResponsePostFc> {
		#region Members
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private List<Challenge> zChallengeList;
		#endregion
		#region overrides
		/// <summary>
		/// Renders the same way as DChallengeResponsePreFs.ToString: base text, a comma, then each
		/// challenge through ToStringUtil. Reading ChallengeList here likewise stores an empty list
		/// if none was set.
		/// </summary>
		public override string ToString() {
			var zTsuChallengeList = new ToStringUtil("ChallengeList");
			foreach (var zChallenge in ChallengeList) {
				zTsuChallengeList.Add(zChallenge);
			}
			return base.ToString() + "," + zTsuChallengeList;
		}
		#endregion
		#region properties
		/// <summary>
		/// Lazily created, so a fresh instance reports zero challenges instead of null.
		/// </summary>
		public List<Challenge> ChallengeList {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zChallengeList ?? (zChallengeList = new List<Challenge>()); }
			[System.Diagnostics.DebuggerStepThrough]
			set { zChallengeList = value; }
		}
		#endregion
	}
	#endregion
	#region DChallengeResponsePostFs
	/// <summary>
	/// Reports a single count on a BasicDataOutFS base. The int starts at 0, so an unset instance
	/// reads as zero wrong answers.
	/// </summary>
	public class DChallengeResponsePostFs : BasicDataOutFS<DChallengeResponsePostFs> {
		#region members
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int zNumberOfWrongAnswers;
		#endregion
		#region properties
		public int NumberOfWrongAnswers {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zNumberOfWrongAnswers; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zNumberOfWrongAnswers = value; }
		}
		#endregion
	}
	#endregion
	#region DIdentifyUserExtraFc
	/// <summary>
	/// Carries one flag. Unlike every other class here, it also names IBaseSerializableData
	/// explicitly in its base list alongside the generic base.
	/// </summary>
	public class DIdentifyUserExtraFc : BaseSerializableData<DIdentifyUserExtraFc>, IBaseSerializableData {
		#region Members
		/// <summary>
		/// Holds the flag behind UseIisWindowsAuthentication; it reads false until set.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _UseIisWindowsAuthentication;
		#endregion
		#region Properties
		/// <summary>
		/// Use IIS Windows authentication.
		/// </summary>
		public bool UseIisWindowsAuthentication {
			[System.Diagnostics.DebuggerStepThrough]
			get { return _UseIisWindowsAuthentication; }
			[System.Diagnostics.DebuggerStepThrough]
			set { _UseIisWindowsAuthentication = value; }
		}
		#endregion
		
	}
	
	#endregion
	#region DPmwsKmdCicsResetPasswordPreFc
	/// <summary>
	/// Has no members of its own, so everything it offers comes from BaseSerializableData.
	/// </summary>
	public class DPmwsKmdCicsResetPasswordPreFc : BaseSerializableData<DPmwsKmdCicsResetPasswordPreFc> { }
	#endregion
	#region DPmwsKmdCicsResetPasswordPreFs
	/// <summary>
	/// Holds an account id, an encrypted temporary password, a reset-control value and two target
	/// lists. The two strings and the control value read null until set, while each target list is
	/// created on first read.
	/// </summary>
	public class DPmwsKmdCicsResetPasswordPreFs : BaseSerializableData<DPmwsKmdCicsResetPasswordPreFs> {
		#region members
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string zKmdCicsUserAccountId;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string zPasswordTemporaryEncrypted;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private KmdCicsResetControl zKmdCicsResetControl;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private List<string> zTargetEmailList;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private List<string> zTargetSmsList;
		#endregion
		#region properties
		public string KmdCicsUserAccountId {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zKmdCicsUserAccountId; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zKmdCicsUserAccountId = value; }
		}
		public string PasswordTemporaryEncrypted {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zPasswordTemporaryEncrypted; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zPasswordTemporaryEncrypted = value; }
		}
		public KmdCicsResetControl KmdCicsResetControl {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zKmdCicsResetControl; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zKmdCicsResetControl = value; }
		}
		/// <summary>
		/// TargetEmailList and TargetSmsList each create their own list, so the two share one only
		/// if a caller assigns the same instance to both.
		/// </summary>
		public List<string> TargetEmailList {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zTargetEmailList ?? (zTargetEmailList = new List<string>()); }
			[System.Diagnostics.DebuggerStepThrough]
			set { zTargetEmailList = value; }
		}
		public List<string> TargetSmsList {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zTargetSmsList ?? (zTargetSmsList = new List<string>()); }
			[System.Diagnostics.DebuggerStepThrough]
			set { zTargetSmsList = value; }
		}
		#endregion
	}
	#endregion
	#region DPmwsKmdCicsResetPasswordPostFc
	/// <summary>
	/// Holds an encrypted permanent password and two int selections that start at -1 instead of the
	/// int default 0.
	/// </summary>
	public class DPmwsKmdCicsResetPasswordPostFc : BaseSerializableData<DPmwsKmdCicsResetPasswordPostFc> {
		#region members
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string zPasswordPermanentEncrypted;
		/// <summary>
		/// Starting at -1 means an instance whose TargetSms was never assigned differs from one
		/// explicitly set to 0. Code reading it must treat -1, not 0, as the unset value;
		/// TargetEmail below works the same way.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int zTargetSms = -1;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int zTargetEmail = -1;
		#endregion
		#region properties
		public string PasswordPermanentEncrypted {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zPasswordPermanentEncrypted; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zPasswordPermanentEncrypted = value; }
		}
		public int TargetSms {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zTargetSms; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zTargetSms = value; }
		}
		public int TargetEmail {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zTargetEmail; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zTargetEmail = value; }
		}
		#endregion
	}
	#endregion
	#region DPmwsKmdCicsResetPasswordPostFs
	/// <summary>
	/// Empty body: all of its members come from
	/// BaseSerializableData&lt;DPmwsKmdCicsResetPasswordPostFs&gt;.
	/// </summary>
	public class DPmwsKmdCicsResetPasswordPostFs : BaseSerializableData<DPmwsKmdCicsResetPasswordPostFs> { }
	#endregion
	#region DPmwsKmdOpusResetPasswordPreFc
	/// <summary>
	/// Has no members of its own. The Opus classes that follow mirror the Cics ones field for
	/// field, differing only in the account-id and control member names and types.
	/// </summary>
	public class DPmwsKmdOpusResetPasswordPreFc : BaseSerializableData<DPmwsKmdOpusResetPasswordPreFc> { }
	#endregion
	#region DPmwsKmdOpusResetPasswordPreFs
	/// <summary>
	/// Same shape and null behaviour as DPmwsKmdCicsResetPasswordPreFs, with KmdOpusUserAccountId
	/// and KmdOpusResetControl in place of the Cics members.
	/// </summary>
	public class DPmwsKmdOpusResetPasswordPreFs : BaseSerializableData<DPmwsKmdOpusResetPasswordPreFs> {
		#region members
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string zKmdOpusUserAccountId;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string zPasswordTemporaryEncrypted;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private KmdOpusResetControl zKmdOpusResetControl;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private List<string> zTargetEmailList;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private List<string> zTargetSmsList;
		#endregion
		#region properties
		public string KmdOpusUserAccountId {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zKmdOpusUserAccountId; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zKmdOpusUserAccountId = value; }
		}
		public string PasswordTemporaryEncrypted {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zPasswordTemporaryEncrypted; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zPasswordTemporaryEncrypted = value; }
		}
		public KmdOpusResetControl KmdOpusResetControl {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zKmdOpusResetControl; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zKmdOpusResetControl = value; }
		}
		/// <summary>
		/// Created on first read like the Cics lists. If null is assigned, the next read replaces
		/// it with a fresh empty list.
		/// </summary>
		public List<string> TargetEmailList {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zTargetEmailList ?? (zTargetEmailList = new List<string>()); }
			[System.Diagnostics.DebuggerStepThrough]
			set { zTargetEmailList = value; }
		}
		public List<string> TargetSmsList {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zTargetSmsList ?? (zTargetSmsList = new List<string>()); }
			[System.Diagnostics.DebuggerStepThrough]
			set { zTargetSmsList = value; }
		}
		#endregion
	}
	#endregion
	#region DPmwsKmdOpusResetPasswordPostFc
	/// <summary>
	/// Mirrors DPmwsKmdCicsResetPasswordPostFc, including the -1 starting values for both targets.
	/// </summary>
	public class DPmwsKmdOpusResetPasswordPostFc : BaseSerializableData<DPmwsKmdOpusResetPasswordPostFc> {
		#region members
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string zPasswordPermanentEncrypted;
		/// <summary>
		/// -1 for the same reason as in the Cics class: an untouched value reads -1 rather than 0.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int zTargetSms = -1;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int zTargetEmail = -1;
		#endregion
		#region properties
		public string PasswordPermanentEncrypted {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zPasswordPermanentEncrypted; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zPasswordPermanentEncrypted = value; }
		}
		public int TargetSms {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zTargetSms; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zTargetSms = value; }
		}
		public int TargetEmail {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zTargetEmail; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zTargetEmail = value; }
		}
		#endregion
	}
	#endregion
	#region DPmwsKmdOpusResetPasswordPostFs
	/// <summary>
	/// Has no members of its own, like its Cics counterpart.
	/// </summary>
	public class DPmwsKmdOpusResetPasswordPostFs : BaseSerializableData<DPmwsKmdOpusResetPasswordPostFs> { }
	#endregion
	#region DPmwsEmailPinAuthenticationPreFC
	/// <summary>
	/// Holds a destination list and a reference id. Both getters replace null with an empty value
	/// and keep it.
	/// </summary>
	public class DPmwsEmailPinAuthenticationPreFC : BaseSerializableData<DPmwsEmailPinAuthenticationPreFC> {
		#region members
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private List<string> zTargetDestinations;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string zReferenceId;
		#endregion
		#region properties
		public List<string> TargetDestinations {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zTargetDestinations ?? (zTargetDestinations = new List<string>()); }
			[System.Diagnostics.DebuggerStepThrough]
			set { zTargetDestinations = value; }
		}
		/// <summary>
		/// Never returns null. A null from construction or from the setter becomes string.Empty on
		/// the next read and is stored, so later reads return that same empty string.
		/// </summary>
		public string ReferenceId {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zReferenceId ?? (zReferenceId = string.Empty); }
			[System.Diagnostics.DebuggerStepThrough]
			set { zReferenceId = value; }
		}
		#endregion
	}
	#endregion
	#region DPmwsEmailPinAuthenticationPreFS
	/// <summary>
	/// Carries a list of destinations that is created on first read. SuccesfullDestinations is
	/// spelled as declared, and renaming it changes a public member name.
	/// </summary>
	public class DPmwsEmailPinAuthenticationPreFS : BaseSerializableData<DPmwsEmailPinAuthenticationPreFS> {
		#region members
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private List<string> zSuccesfullDestinations;
		#endregion
		#region properties
		public List<string> SuccesfullDestinations {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zSuccesfullDestinations ?? (zSuccesfullDestinations = new List<string>()); }
			[System.Diagnostics.DebuggerStepThrough]
			set { zSuccesfullDestinations = value; }
		}
		#endregion
	}
	#endregion
	#region DPmwsEmailPinAuthenticationFC
	/// <summary>
	/// Pin is an auto-property with no lazy default, so it reads null until set.
	/// </summary>
	public class DPmwsEmailPinAuthenticationFC : BaseSerializableData<DPmwsEmailPinAuthenticationFC> {
		#region properties
		public string Pin { get; set; }
		#endregion
	}
	#endregion
	#region DPmwsEmailPinAuthenticationFS
	public class DPmwsEmailPinAuthenticationFS : BaseSerializableData<DPmwsEmailPinAuthenticationFS> { }
	#endregion
	#region DPmwsInitTrackExtraFc
	/// <summary>
	/// Carries one ClientType value, whose type is not shown. It holds that type's default until
	/// set, and the property and its type share one name.
	/// </summary>
	public class DPmwsInitTrackExtraFc : BaseSerializableData<DPmwsInitTrackExtraFc> {
		#region members
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private ClientType zClientType;
		#endregion
		#region properties
		public ClientType ClientType {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zClientType; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zClientType = value; }
		}
		#endregion
	}
	#endregion
	#region DPmwsInitTrackExtraFs
	/// <summary>
	/// Has no members of its own.
	/// </summary>
	public class DPmwsInitTrackExtraFs : BaseSerializableData<DPmwsInitTrackExtraFs> { }
	#endregion
	#region DPmwsInvitationPinAuthenticationPreFC
	/// <summary>
	/// Of the four invitation-PIN classes, only the FC class carries data; PreFC, PreFS and FS have
	/// no members of their own.
	/// </summary>
	public class DPmwsInvitationPinAuthenticationPreFC : BaseSerializableData<DPmwsInvitationPinAuthenticationPreFC> { }
	#endregion
	#region DPmwsInvitationPinAuthenticationPreFS
	public class DPmwsInvitationPinAuthenticationPreFS : BaseSerializableData<DPmwsInvitationPinAuthenticationPreFS> { }
	#endregion
	#region DPmwsInvitationPinAuthenticationFC
	public class DPmwsInvitationPinAuthenticationFC : BaseSerializableData<DPmwsInvitationPinAuthenticationFC> {
		#region properties
		/// <summary>
		/// Like the email PIN, this is an auto-property with no fallback, so it reads null until
		/// set.
		/// </summary>
		public string Pin { get; set; }
		#endregion
	}
	#endregion
	#region DPmwsInvitationPinAuthenticationFS
	public class DPmwsInvitationPinAuthenticationFS : BaseSerializableData<DPmwsInvitationPinAuthenticationFS> { }
	#endregion
	#region DPmwsOpAccessCardPreFC
	/// <summary>
	/// The access-card PreFC and PreFS classes carry no members; only DPmwsOpAccessCardFC adds
	/// data.
	/// </summary>
	public class DPmwsOpAccessCardPreFC : BaseSerializableData<DPmwsOpAccessCardPreFC> { }
	#endregion
	#region DPmwsOpAccessCardPreFS
	public class DPmwsOpAccessCardPreFS : BaseSerializableData<DPmwsOpAccessCardPreFS> { }
	#endregion
	#region DPmwsOpAccessCardFC
	public class DPmwsOpAccessCardFC : BaseSerializableData<DPmwsOpAccessCardFC> {
		#region members
		/// <summary>
		/// Rendering(RenderingInstruction.Sensitive) is placed on both the field and the property,
		/// so the marker is present whichever member is inspected. Keep both attributes when
		/// changing Pin.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[Rendering(RenderingInstruction.Sensitive)]
		private string zPin;
		#endregion
		#region properties
		[Rendering(RenderingInstruction.Sensitive)]
		public string Pin {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zPin; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zPin = value; }
		}
		#endregion
	}
	#endregion
	#region DPmwsOpAccessCardFS
	/// <summary>
	/// Has no members of its own.
	/// </summary>
	public class DPmwsOpAccessCardFS : BaseSerializableData<DPmwsOpAccessCardFS> { }
	#endregion
	#region DPmwsOpCaConfigFC
	/// <summary>
	/// Holds four values named Alfa, Bravo, Charlie and Echo. The string and the list fall back to
	/// empty values when read, while the int and the DateTime keep their type defaults.
	/// </summary>
	public class DPmwsOpCaConfigFC : BaseSerializableData<DPmwsOpCaConfigFC> {
		#region members
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string zAlfa;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int zBravo;
		/// <summary>
		/// An unset DateTime reads as DateTime.MinValue, which cannot be told apart from a stored
		/// MinValue.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private DateTime zCharlie;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private List<string> zEcho;
		#endregion
		#region properties
		/// <summary>
		/// Returns string.Empty rather than null, and stores it on the first read.
		/// </summary>
		public string Alfa {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zAlfa ?? (zAlfa = string.Empty); }
			[System.Diagnostics.DebuggerStepThrough]
			set { zAlfa = value; }
		}
		public int Bravo {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zBravo; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zBravo = value; }
		}
		public DateTime Charlie {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zCharlie; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zCharlie = value; }
		}
		public List<string> Echo {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zEcho ?? (zEcho = new List<string>()); }
			[System.Diagnostics.DebuggerStepThrough]
			set { zEcho = value; }
		}
		#endregion
	}
	#endregion
	#region DPmwsOpCaConfigFS
	/// <summary>
	/// Holds the same four values as DPmwsOpCaConfigFC plus PayloadFromServer, with the same
	/// fallbacks.
	/// </summary>
	public class DPmwsOpCaConfigFS : BaseSerializableData<DPmwsOpCaConfigFS> {
		#region members
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string zPayloadFromServer;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string zAlfa;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int zBravo;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private DateTime zCharlie;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private List<string> zEcho;
		#endregion
		#region properties
		/// <summary>
		/// PayloadFromServer has no fallback and reads null until set.
		/// </summary>
		public string PayloadFromServer {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zPayloadFromServer; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zPayloadFromServer = value; }
		}
		public string Alfa {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zAlfa ?? (zAlfa = string.Empty); }
			[System.Diagnostics.DebuggerStepThrough]
			set { zAlfa = value; }
		}
		public int Bravo {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zBravo; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zBravo = value; }
		}
		public DateTime Charlie {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zCharlie; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zCharlie = value; }
		}
		public List<string> Echo {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zEcho ?? (zEcho = new List<string>()); }
			[System.Diagnostics.DebuggerStepThrough]
			set { zEcho = value; }
		}
		#endregion
	}
	#endregion
	#region DPmwsOpStringFC
	/// <summary>
	/// Carries one string, PayloadFromClient, with no null fallback, so it reads null until set.
	/// </summary>
	public class DPmwsOpStringFC : BaseSerializableData<DPmwsOpStringFC> {
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string zPayloadFromClient;
		public string PayloadFromClient {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zPayloadFromClient; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zPayloadFromClient = value; }
		}
	}
	#endregion
	#region DPmwsOpStringFS
	/// <summary>
	/// Holds the single PayloadFromServer string, which also has no fallback and reads null until
	/// set.
	/// </summary>
	public class DPmwsOpStringFS : BaseSerializableData<DPmwsOpStringFS> {
		#region members
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string zPayloadFromServer;
		#endregion
		#region properties
		public string PayloadFromServer {
			[System.Diagnostics.DebuggerStepThrough]
			get { return zPayloadFromServer; }
			[System.Diagnostics.DebuggerStepThrough]
			set { zPayloadFromServer = value; }
		}
		#endregion
	}
	#endregion
}
