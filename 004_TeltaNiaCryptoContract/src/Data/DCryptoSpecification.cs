/*
 * Carries one crypto specification: an ID character, iteration count, key size, password, salt and
 * version as byte arrays written as hexBinary, plus a hash text. GetHashCode caches an XOR over
 * the ID and four of the arrays in HashCode. Each setter of a member that feeds it, as well as the
 * Version setter, resets that cache to zero so the next call recomputes it. Equals uses the hash
 * as a quick filter and then compares the ID and those same four arrays. Clear zeroes each array
 * in place before dropping it, and Dispose runs Clear.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Util;
using System.Xml;
using System.Xml.Serialization;

namespace TeltaNia.Crypto.Contract.Data
{
    public class DCryptoSpecification : System.Object, System.ICloneable, System.IDisposable
    {
        /// <summary>
        /// Cached hash where zero means not yet computed; a set of values whose XOR comes out as
        /// zero is simply recomputed on each call.
        /// </summary>
        private int HashCode;

        #region Standard properties

        /// <summary>
        /// Starts as lowercase 'x' while Clear writes uppercase 'X', so a fresh instance and a
        /// cleared one differ in ID and compare unequal.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private char pID = 'x';

        [XmlElement(ElementName = "id", Order = 1, Type = typeof(char))]
        public char ID
        {
            [DebuggerStepThrough]
            get { return this.pID; }
            [DebuggerStepThrough]
            set { this.pID = value; this.HashCode = 0; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] pIterationCount;

        /// <summary>
        /// hexBinary writes each byte as two hex digits, so an array { 0x01, 0xF4 } appears as 01F4
        /// in the XML; a null array leaves the element out.
        /// </summary>
        [XmlElement(ElementName = "iterations", Order = 2, DataType = "hexBinary", Type = typeof(byte[]))]
        public byte[] IterationCount
        {
            [DebuggerStepThrough]
            get { return this.pIterationCount; }
            [DebuggerStepThrough]
            set { this.pIterationCount = value; this.HashCode = 0; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] KeySizeField;

        [XmlElement(ElementName = "keysize", Order = 3, DataType = "hexBinary", Type = typeof(byte[]))]
        public byte[] KeySize
        {
            [DebuggerStepThrough]
            get { return this.KeySizeField; }
            [DebuggerStepThrough]
            set { this.KeySizeField = value; this.HashCode = 0; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Rendering(RenderingInstruction.Crypto)]
        private byte[] pPassword;

        [XmlElement(ElementName = "password", Order = 4, DataType = "hexBinary", Type = typeof(byte[]))]
        [Rendering(RenderingInstruction.Crypto)]
        public byte[] Password
        {
            [DebuggerStepThrough]
            get { return this.pPassword; }
            [DebuggerStepThrough]
            set { this.pPassword = value; this.HashCode = 0; }
        }

        /// <summary>
        /// Starts as placeholder text; Clear sets it to null, which IsNullable writes as an element
        /// marked xsi:nil rather than dropping it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _pHash = "** No Value **";

        [XmlElement(ElementName = "Hash", Order = 5, IsNullable = true)]
        public string Hash
        {
            [DebuggerStepThrough]
            get { return this._pHash; }
            // Unlike the other setters this one keeps the cached hash, since Hash takes no part in
            // GetHashCode or Equals.
            [DebuggerStepThrough]
            set { this._pHash = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] pSalt;

        [XmlElement(ElementName = "salt", Order = 6, DataType = "hexBinary", Type = typeof(byte[]))]
        public byte[] Salt
        {
            [DebuggerStepThrough]
            get { return this.pSalt; }
            [DebuggerStepThrough]
            set { this.pSalt = value; this.HashCode = 0; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] VersionField;

        [XmlElement(ElementName = "version", Order = 7, DataType = "hexBinary", Type = typeof(byte[]))]
        public byte[] Version
        {
            [DebuggerStepThrough]
            get     { return this.VersionField;    }
            [DebuggerStepThrough]
            set     { this.VersionField = value; this.HashCode = 0;      }
        }
        #endregion

        public DCryptoSpecification()
        {
        }

        /// <summary>
        /// Arrays are duplicated, so Clear on either instance leaves the other's bytes intact.
        /// Version is not copied.
        /// </summary>
        public DCryptoSpecification(DCryptoSpecification _Master)
        {
            // A null _Master throws NullReferenceException at the first read; the new instance's
            // hash cache starts at zero and is computed on first use.
            this.ID = _Master.ID;
            this.IterationCount = CopyBytes(_Master.IterationCount);
            this.KeySize = CopyBytes(_Master.KeySize);
            this.Hash = _Master.Hash;
            this.Password = CopyBytes(_Master.Password);
            this.Salt = CopyBytes(_Master.Salt);
        }

        /// <summary>
        /// null stays null; otherwise Array.Clone returns a new array of the same length and bytes,
        /// so later edits to one array do not reach the other.
        /// </summary>
        private static byte[] CopyBytes(byte[] source)
        {
            return source == null ? null : (byte[])source.Clone();
        }

        /// <summary>
        /// Setters keep the caller's array without copying and getters hand out that same array, so
        /// the zeroing below wipes the bytes for every holder of the reference, including the code
        /// that assigned it.
        /// </summary>
        public void Clear()
        {
            this.ID = 'X';
            if (this.IterationCount != null)
            {
                Array.Clear(this.IterationCount, 0, this.IterationCount.Length);
                this.IterationCount = null;
            }
            if (this.KeySize != null)
            {
                Array.Clear(this.KeySize, 0, this.KeySize.Length);
                this.KeySize = null;
            }
            this.Hash = null;
            if (this.Password != null)
            {
                Array.Clear(this.Password, 0, this.Password.Length);
                this.Password = null;
            }
            if (this.Salt != null)
            {
                Array.Clear(this.Salt, 0, this.Salt.Length);
                this.Salt = null;
            }
        }

        public override string ToString()
        {
            ToStringUtil ts = new ToStringUtil(typeof(DCryptoSpecification));
            ts.Add("ID", this.ID);
            ts.Add("IterationCount", this.IterationCount);
            ts.Add("KeySize", this.KeySize);
            ts.Add("Password", this.Password);
            ts.Add("Salt", this.Salt);
            ts.Add("Hash", this.Hash);
            return ts.ToString();
        }

        public override bool Equals(object obj)
        {
            bool result = false;
            if (obj is DCryptoSpecification)
            {
                DCryptoSpecification other = (DCryptoSpecification)obj;
                if (this.GetHashCode() == other.GetHashCode())
                {
                    // Hash and Version are not compared, so specifications differing only in those
                    // members are equal.
                    result = this.ID.Equals(other.ID);
                    result = result && CompareUtil.Equals(this.IterationCount, other.IterationCount);
                    result = result && CompareUtil.Equals(this.KeySize, other.KeySize);
                    result = result && CompareUtil.Equals(this.Password, other.Password);
                    result = result && CompareUtil.Equals(this.Salt, other.Salt);
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        public override int GetHashCode()
        {
            // Only setters reset the cache; changing bytes inside an array obtained from a getter
            // leaves the earlier hash in place until some hashed setter runs.
            if (this.HashCode == 0)
            {
                this.HashCode ^= this.ID.GetHashCode();
                this.HashCode ^= CompareUtil.GetHashCode(this.IterationCount);
                this.HashCode ^= CompareUtil.GetHashCode(this.KeySize);
                this.HashCode ^= CompareUtil.GetHashCode(this.Password);
                this.HashCode ^= CompareUtil.GetHashCode(this.Salt);
            }
            return this.HashCode;
        }

        public object Clone()
        {
            return new DCryptoSpecification(this);
        }

        public void Dispose()
        {
            this.Clear();
        }
    }
}
