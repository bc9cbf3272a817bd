/*
 * Stores persistent keys as XML files in one directory, one file per key. Each key operation first
 * resolves the key's file path through GetPhysicalFileName, which also stores that path on the
 * key, checks whether the file exists, and reports the outcome through Result as a status code,
 * its name and the file path or root. Create writes only new files and Update only existing ones,
 * so a key must be created before it can be updated. List and Read deserialize through ReadFile,
 * which turns any failure into null.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract.Constants;
using TeltaNia.Crypto.Contract.Data;
using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.Crypto.Application.Service
{
    /// <summary>
    /// Key store on disk: one XML file per persistent key under ConstantsCrypto.CryptoKeyStoreFileRoot, named after
    /// the key's organization and user context.
    /// </summary>
    public class KeyRepository : IKeyRepository
    {
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(KeyRepository));

        /// <summary>
        /// Used both to name new files and as the List filter, so files in Root with another ending
        /// are never listed.
        /// </summary>
        private const string FILE_EXTENSION = ".key.xml";

        public string Root { get; private set; }

        public KeyRepository()
            : this(ConstantsCrypto.CryptoKeyStoreFileRoot.Value())
        {
        }

        public KeyRepository(string _Root)
        {
            DalneNorAssertException.Assert(StringUtil.IsValid(_Root), "Missing key store root");
            // Off Windows (Mono) a drive-rooted root such as the default c:\Program Files\... names the same folder from
            // the root of the file system, so every program on the machine shares one store.
            if (Path.DirectorySeparatorChar == '/' && Regex.IsMatch(_Root, @"^[A-Za-z]:\\"))
            {
                // Example: "d:\Keys\Store" becomes "/Keys/Store". A root such as "d:/Keys" or a
                // bare "d:" does not match the pattern and is kept as given.
                _Root = _Root.Substring(2).Replace('\\', '/');
            }
            Root = _Root;
        }

        public DResult Create(DPersistentKey _PersistentKey)
        {
            var fileName = GetPhysicalFileName(_PersistentKey);
            if (File.Exists(fileName))
            {
                return Result(new DResult(), ConstantsCrypto.EStatusCode.FILE_EXISTS, fileName);
            }
            // Creates any missing levels of Root and does nothing when it already exists.
            Directory.CreateDirectory(Root);
            try
            {
                // CreateNew: a key that another process wrote meanwhile is kept, not overwritten.
                using (var writer = new StreamWriter(new FileStream(fileName, FileMode.CreateNew, FileAccess.Write), ConstantsCrypto.CryptoEncoding))
                {
                    writer.Write(_PersistentKey.SerializeToXmlString());
                }
            }
            catch (IOException) when (File.Exists(fileName))
            {
                return Result(new DResult(), ConstantsCrypto.EStatusCode.FILE_EXISTS, fileName);
            }
            _PersistentKey.PhysicalFileName = fileName;
            return Result(new DResult(), ConstantsCrypto.EStatusCode.SUCCESS, fileName);
        }

        public DResult Delete(DPersistentKey _PersistentKey)
        {
            var fileName = GetPhysicalFileName(_PersistentKey);
            if (!File.Exists(fileName))
            {
                return Result(new DResult(), ConstantsCrypto.EStatusCode.FILE_NOT_FOUND, fileName);
            }
            File.Delete(fileName);
            return Result(new DResult(), ConstantsCrypto.EStatusCode.SUCCESS, fileName);
        }

        public DReadResultList List()
        {
            var result = new DReadResultList();
            if (Directory.Exists(Root))
            {
                foreach (var fileName in Directory.GetFiles(Root, "*" + FILE_EXTENSION))
                {
                    var key = ReadFile(fileName);
                    if (key != null)
                    {
                        result.PersistentKeyList.Add(key);
                    }
                }
            }
            // A missing Root and a directory holding only unreadable files both give NO_DATA; the
            // parameter here is Root, not a file name.
            return Result(result, result.PersistentKeyList.Count > 0 ? ConstantsCrypto.EStatusCode.SUCCESS : ConstantsCrypto.EStatusCode.NO_DATA, Root);
        }

        public DReadResult Read(DPersistentKey _PersistentKey)
        {
            var fileName = GetPhysicalFileName(_PersistentKey);
            var result = new DReadResult();
            if (!File.Exists(fileName))
            {
                return Result(result, ConstantsCrypto.EStatusCode.FILE_NOT_FOUND, fileName);
            }
            result.PersistentKey = ReadFile(fileName);
            // Tells a missing file (FILE_NOT_FOUND) apart from one that exists but cannot be
            // deserialized (FILE_READ_FAILED).
            return Result(result, result.PersistentKey != null ? ConstantsCrypto.EStatusCode.SUCCESS : ConstantsCrypto.EStatusCode.FILE_READ_FAILED, fileName);
        }

        public DResult Update(DPersistentKey _PersistentKey)
        {
            var fileName = GetPhysicalFileName(_PersistentKey);
            if (!File.Exists(fileName))
            {
                return Result(new DResult(), ConstantsCrypto.EStatusCode.FILE_NOT_FOUND, fileName);
            }
            // Replaces the whole file content; a key not yet stored gives FILE_NOT_FOUND instead
            // of being created.
            File.WriteAllText(fileName, _PersistentKey.SerializeToXmlString(), ConstantsCrypto.CryptoEncoding);
            return Result(new DResult(), ConstantsCrypto.EStatusCode.SUCCESS, fileName);
        }

        private string GetPhysicalFileName(DPersistentKey _PersistentKey)
        {
            // A path already on the key, for example from ReadFile or an earlier call, is reused
            // even if Root or the IDs have changed since. Example: Root "/Keys", OrganizationID 7
            // and UserContextID 42 give "/Keys/7_42.key.xml".
            if (!StringUtil.IsValid(_PersistentKey.PhysicalFileName))
            {
                _PersistentKey.PhysicalFileName = Path.Combine(Root, _PersistentKey.OrganizationID + "_" + _PersistentKey.UserContextID + FILE_EXTENSION);
            }
            return _PersistentKey.PhysicalFileName;
        }

        private static DPersistentKey ReadFile(string _FileName)
        {
            try
            {
                var key = DPersistentKey.DeserializeFromXmlString(File.ReadAllText(_FileName, ConstantsCrypto.CryptoEncoding));
                key.PhysicalFileName = _FileName;
                // A key counts as holding key material when its specification carries a password;
                // a missing CryptoSpecification throws here and is handled like any other
                // unreadable file.
                key.HoldsKey = key.CryptoSpecification.Password != null;
                return key;
            }
            catch (Exception e)
            {
                Logger.Warn("Failed to read key file " + _FileName, e);
                return null;
            }
        }

        private static T Result<T>(T _Result, ConstantsCrypto.EStatusCode _StatusCode, string _Parameter) where T : DResult
        {
            // StatusText is the enum member name; the parameter is appended to Parameters, and
            // every caller in this class passes a freshly created result.
            _Result.StatusCode = _StatusCode;
            _Result.StatusText = _StatusCode.ToString();
            _Result.Parameters.Add(_Parameter);
            return _Result;
        }
    }
}
