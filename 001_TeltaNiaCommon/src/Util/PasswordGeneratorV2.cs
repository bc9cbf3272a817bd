/*
 * Generates random passwords in two passes. The first pass draws a sequence of character classes
 * weighted by the selection ratios. It retries until the first class is allowed to start and at
 * least MinDifferentTypes distinct classes appear. The second pass replaces each class with a
 * character from that class's legal set. A nested Random subclass backed by a cryptographic
 * generator supplies every draw. Settings are plain properties, character sets fall back to
 * defaults when null, and CurrentTypes holds the classes used by the last call.
 */
using System;
using System.Collections.Generic;
using TeltaNia.Common.Exceptions;
using System.Text;
using System.Diagnostics;
using System.Security.Cryptography;

namespace TeltaNia.Common.Util
{
	[Obsolete("TeltaNia.Common.Util.PasswordGeneratorV2 is obsolete. Use TeltaNia.Common.Util.PasswordGenerator.")]
	public class PasswordGeneratorV2
	{
		/// <summary>
		/// This set leaves out l, o and w, the uppercase set leaves out I, O and W, and the number
		/// set leaves out 0 and 1.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		const string DefaultLegalCharactersLowercase = "abcdefghijkmnpqrstuvxyz";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		const string DefaultLegalCharactersUppercase = "ABCDEFGHJKLMNPQRSTUVXYZ";

		//oracle char exceptions: required and invalid <>\"#_$|%^&'{}()=/.?,;:!-* 
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		const string DefaultLegalCharactersSpecial = "@#%&()-_{}";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zLegalCharactersLowercase = null;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zLegalCharactersUppercase = null;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zLegalCharactersSpecial = null;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool zCanStartWithSpecial = false;


		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		const string DefaultLegalCharactersNumber = "23456789";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string zLegalCharactersNumber = null;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool zCanStartWithNumber = false;


		/// <summary>
		/// Ratios are relative weights, not percentages; the defaults 40/10/10/40 happen to sum to
		/// 100.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int zSelectionRatioLowercase = 40;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool zCanStartWithLowercase = true;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int zSelectionRatioUppercase = 10;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool zCanStartWithUppercase = true;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int zSelectionRatioSpecial = 10;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int zSelectionRatioNumber = 40;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int zPasswordSize = 10;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int zMinDifferentTypes = 3;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<Source> zCurrentTypes = null;

		public enum Source
		{
			Lowercase
			, Uppercase
			, Special
			, Number
		}

		/// <summary>
		/// Only Next(int, int) is overridden, and it is the only Random member this class calls.
		/// </summary>
		private sealed class CryptoRandom : Random
		{
			private readonly RandomNumberGenerator zGenerator = RandomNumberGenerator.Create();

			public override int Next(int minValue, int maxValue)
			{
				if (minValue > maxValue) throw new ArgumentOutOfRangeException("minValue");
				var range = (long)maxValue - minValue;
				// A range of 0 or 1 has one possible answer, so Next(0, 0) returns 0 without
				// drawing.
				if (range <= 1) return minValue;

				// Rejection sampling removes modulo bias: for range 10, 2^32 % 10 = 6, so limit =
				// 4294967289 and the accepted values 0..4294967289 number 4294967290, an exact
				// multiple of 10.
				var limit = uint.MaxValue - (uint)(((long)uint.MaxValue + 1) % range);
				var bytes = new byte[4];
				uint value;
				do
				{
					zGenerator.GetBytes(bytes);
					value = BitConverter.ToUInt32(bytes, 0);
				} while (value > limit);

				// value % range is below range, so the result lies in [minValue, maxValue).
				return (int)(minValue + value % range);
			}
		}

		[Obsolete("TeltaNia.Common.Util.PasswordGeneratorV2 is obsolete. Use TeltaNia.Common.Util.PasswordGenerator.")]
		public string GetRandomPassword()
		{
			var result = new StringBuilder(PasswordSize);

			var random = new CryptoRandom();

			// allow specific char to start 
			DalneNorAssertException.Assert((CanStartWithLowercase && SelectionRatioLowercase > 0)
					|| (CanStartWithUppercase && SelectionRatioUppercase > 0)
					|| (CanStartWithSpecial && SelectionRatioSpecial > 0)
					|| (CanStartWithNumber && SelectionRatioNumber > 0)
					, "No type specified as CanStartWith and having a SelectionRatio > 0 ");

			// Cumulative boundaries split [0, seg4) into bands; with the defaults 40, 50, 60 and
			// 100, draws 0-39 give lowercase, 40-49 uppercase, 50-59 special and 60-99 number.
			var seg1 = SelectionRatioLowercase;
			var seg2 = seg1 + SelectionRatioUppercase;
			var seg3 = seg2 + SelectionRatioSpecial;
			var seg4 = seg3 + SelectionRatioNumber;

			var createdOrder = new List<Source>();
			// One budget of 10000 draws is shared by every retry and also counts discarded first
			// draws; when it runs out, the length check below fails.
			var attempts = 10000;
			var first = true;
			CurrentTypes.Clear();
			while (CurrentTypes.Count < MinDifferentTypes && attempts > 0)
			{
				// 1 clean up
				CurrentTypes.Clear();
				createdOrder.Clear();
				first = true;

				// 2 generate 
				while (createdOrder.Count < PasswordSize && attempts > 0)
				{
					attempts--;
					Source createdType;
					var allowInStart = false;

					var next = random.Next(0, seg4);

					if (next < seg1)
					{
						createdType = Source.Lowercase;
						allowInStart = CanStartWithLowercase;
					}
					else if (next < seg2)
					{
						createdType = Source.Uppercase;
						allowInStart = CanStartWithUppercase;
					}
					else if (next < seg3)
					{
						createdType = Source.Special;
						allowInStart = CanStartWithSpecial;
					}
					else
					{
						createdType = Source.Number;
						allowInStart = CanStartWithNumber;
					}

					// Until a start-allowed class is drawn, draws of other classes are dropped, so
					// position 0 always comes from a class whose CanStartWith flag is set.
					if (first)
					{
						if (allowInStart)
						{
							createdOrder.Add(createdType);
							if (!CurrentTypes.Contains(createdType))
							{
								CurrentTypes.Add(createdType);
								first = false;
							}
						}
					}
					else
					{
						createdOrder.Add(createdType);
						if (!CurrentTypes.Contains(createdType))
						{
							CurrentTypes.Add(createdType);
						}
					}
				}
			}

			// Only the length is checked here, not the number of distinct classes.
			DalneNorAssertException.Assert(createdOrder.Count == PasswordSize, "Unable to create password");

			for (var i = 0; i < PasswordSize; i++)
			{
				var type = createdOrder[i];
				var nextChar = 0;
				var nextS = "?";
				switch (type)
				{
					case Source.Lowercase:
						// An empty legal set makes Next(0, 0) return 0, and Substring(0, 1) then
						// throws ArgumentOutOfRangeException.
						nextChar = random.Next(0, LegalCharactersLowercase.Length);
						nextS = LegalCharactersLowercase.Substring(nextChar, 1);
						break;
					case Source.Uppercase:
						nextChar = random.Next(0, LegalCharactersUppercase.Length);
						nextS = LegalCharactersUppercase.Substring(nextChar, 1);
						break;
					case Source.Special:
						nextChar = random.Next(0, LegalCharactersSpecial.Length);
						nextS = LegalCharactersSpecial.Substring(nextChar, 1);
						break;
					case Source.Number:
						nextChar = random.Next(0, LegalCharactersNumber.Length);
						nextS = LegalCharactersNumber.Substring(nextChar, 1);
						break;
					default:
						nextS = "O";
						break;
				}
				result.Append(nextS);
			}

			return result.ToString();
		}

		public string LegalCharactersLowercase
		{
			// The getter stores the default on first read, so setting null restores the default at
			// the next read.
			get { return zLegalCharactersLowercase ?? (zLegalCharactersLowercase = DefaultLegalCharactersLowercase); }
			set { zLegalCharactersLowercase = value; }
		}

		public int SelectionRatioLowercase
		{
			get { return zSelectionRatioLowercase; }
			set { zSelectionRatioLowercase = value; }
		}

		public bool CanStartWithLowercase
		{
			get { return zCanStartWithLowercase; }
			set { zCanStartWithLowercase = value; }
		}

		public string LegalCharactersUppercase
		{
			get { return zLegalCharactersUppercase ?? (zLegalCharactersUppercase = DefaultLegalCharactersUppercase); }
			set { zLegalCharactersUppercase = value; }
		}

		public int SelectionRatioUppercase
		{
			get { return zSelectionRatioUppercase; }
			set { zSelectionRatioUppercase = value; }
		}

		public bool CanStartWithUppercase
		{
			get { return zCanStartWithUppercase; }
			set { zCanStartWithUppercase = value; }
		}

		public string LegalCharactersSpecial
		{
			get { return zLegalCharactersSpecial ?? (zLegalCharactersSpecial = DefaultLegalCharactersSpecial); }
			set { zLegalCharactersSpecial = value; }
		}

		public int SelectionRatioSpecial
		{
			get { return zSelectionRatioSpecial; }
			set { zSelectionRatioSpecial = value; }
		}

		public bool CanStartWithSpecial
		{
			get { return zCanStartWithSpecial; }
			set { zCanStartWithSpecial = value; }
		}

		public string LegalCharactersNumber
		{
			get { return zLegalCharactersNumber ?? (zLegalCharactersNumber = DefaultLegalCharactersNumber); }
			set { zLegalCharactersNumber = value; }
		}

		public int SelectionRatioNumber
		{
			get { return zSelectionRatioNumber; }
			set { zSelectionRatioNumber = value; }
		}

		public bool CanStartWithNumber
		{
			get { return zCanStartWithNumber; }
			set { zCanStartWithNumber = value; }
		}

		public int PasswordSize
		{
			get { return zPasswordSize; }
			set { zPasswordSize = value; }
		}

		public int MinDifferentTypes
		{
			get { return zMinDifferentTypes; }
			set
			{
				// The range matches the four classes. Fewer classes with a positive ratio than
				// this value, or a PasswordSize below it, leaves the requirement unmet, so retries
				// run until the draw budget is spent.
				if (value < 1 || value > 4) throw new ArgumentOutOfRangeException("MinDifferentTypes", "Legal range 1..4");
				zMinDifferentTypes = value;
			}
		}

		public List<Source> CurrentTypes
		{
			// The same list instance is cleared and refilled on every GetRandomPassword call.
			get { return zCurrentTypes ?? (zCurrentTypes = new List<Source>()); }
			private set { zCurrentTypes = value; }
		}
	}
}
