/*
 * Builds AES engines whose key and IV come from PBKDF2 over a random password and salt, both kept
 * DPAPI-sealed in a shared key repository. Callers get a service per master version through
 * GetInstance and ask it for an engine. The master path resolves a version and then loads or
 * creates the single master key. The custom path picks a stored 'C' key by identification and
 * position. Both paths end in CreateEngine, which takes key material from a process-wide cache,
 * and one lock guards the instance table, the lazily built repository and that cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using TeltaNia.Common.Config;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.Crypto.Application.Util;
using TeltaNia.Crypto.Contract.Constants;
using TeltaNia.Crypto.Contract.Data;
using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.Crypto.Application.Service
{
    /// <summary>
    /// Hands out crypto engines: master engines ('M', versions V3 and V4) and, when custom crypto is enabled, custom
    /// engines ('C', V4) per engine identification. Their keys are kept in the key repository; the master key is
    /// created there on first use, so every program on the machine that reads the same store uses the same key.
    /// GetCryptoEngine returns null when no engine matches, which ends the fallback chains of CryptoEngine.
    /// </summary>
    public class CryptoService : ICryptoService
    {
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CryptoService));

        private static readonly object THREAD_LOCK = new object();

        /// <summary>
        /// Holds one service per requested master version. GetInstance fills it under THREAD_LOCK,
        /// because a Dictionary is not safe for concurrent writes.
        /// </summary>
        private static readonly Dictionary<VersionCode, CryptoService> Instances = new Dictionary<VersionCode, CryptoService>();

        private const string MASTER = "Master";
        /// <summary>
        /// This count is written, protected, into each newly created master key, and derivation
        /// reads it back from the key. A change here therefore applies only to master keys created
        /// afterwards.
        /// </summary>
        private const int ITERATIONS = 10000;
        private const int KEY_SIZE = 256;
        /// <summary>
        /// Sets the byte length of the random password and of the salt that NewSecret produces.
        /// </summary>
        private const int SECRET_SIZE = 32;
        /// <summary>
        /// With LocalMachine scope, any account on this machine can unprotect the stored values,
        /// and that is how separate programs can share the master key.
        /// </summary>
        private const DataProtectionScope SCOPE = DataProtectionScope.LocalMachine;

        public static bool CustomCryptoEnabled { get; } = new ConfigBoolean("CustomCryptoEnabled", false).Value();

        private static IKeyRepository pKeyRepository;

        /// <summary>
        /// Created on first use over ConstantsCrypto.CryptoKeyStoreFileRoot.
        /// </summary>
        public static IKeyRepository KeyRepository
        {
            // The repository is created lazily inside the lock, so concurrent first callers share
            // one instance.
            get { lock (THREAD_LOCK) { return pKeyRepository ?? (pKeyRepository = new KeyRepository()); } }
        }

        /// <summary>
        /// Derived key and IV per key file, so keys are read and unprotected once per process.
        /// </summary>
        private static readonly Dictionary<string, Tuple<byte[], byte[]>> KeyMaterial = new Dictionary<string, Tuple<byte[], byte[]>>();

        /// <summary>
        /// Gives the fallback version for master requests that pass Undefined, and it may itself be
        /// Undefined.
        /// </summary>
        private readonly VersionCode MasterCryptoVersionCode;

        private CryptoService(VersionCode _MasterCryptoVersionCode)
        {
            MasterCryptoVersionCode = _MasterCryptoVersionCode;
        }

        /// <summary>
        /// The version given here is the master version of the engines that are asked for without one.
        /// </summary>
        public static CryptoService GetInstance(VersionCode masterCryptoVersionCode = VersionCode.Undefined)
        {
            lock (THREAD_LOCK)
            {
                CryptoService result;
                if (!Instances.TryGetValue(masterCryptoVersionCode, out result))
                {
                    result = new CryptoService(masterCryptoVersionCode);
                    Instances.Add(masterCryptoVersionCode, result);
                }
                return result;
            }
        }

        public ICryptoEngine GetCryptoEngine(VersionCode masterCryptoVersionCode = VersionCode.Undefined)
        {
            return GetCryptoEngine(MASTER, null, null, null, 0, true, masterCryptoVersionCode);
        }

        /// <summary>
        /// Passes on the identification's fields. Here onlyActive defaults to false, while on the
        /// full overload it defaults to true.
        /// </summary>
        public ICryptoEngine GetCryptoEngine(DCryptoEngineIdentification cryptoEngineIdentification, int index, bool onlyActive = false)
        {
            return GetCryptoEngine(cryptoEngineIdentification.Category, cryptoEngineIdentification.Target, cryptoEngineIdentification.TargetSpec,
                cryptoEngineIdentification.OrganizationId, index, onlyActive, cryptoEngineIdentification.MasterCryptoVersionCode);
        }

        /// <summary>
        /// Category "Master" gives the one master engine of the version (index 0). Any other category gives the
        /// index-th custom key stored for the identification, newest first; stored keys are all active.
        /// </summary>
        public ICryptoEngine GetCryptoEngine(string category, string target, string targetSpec, string organizationId, int index = 0, bool onlyActive = true, VersionCode masterCryptoVersionCode = VersionCode.Undefined, long requestId = 0)
        {
            if (MASTER.Equals(category))
            {
                // The version is taken from the argument first, then from this instance, then
                // Latest. For example, an instance made with V52 and a call passing Undefined
                // gives V52.
                var version = masterCryptoVersionCode != VersionCode.Undefined ? masterCryptoVersionCode : MasterCryptoVersionCode;
                if (version == VersionCode.Undefined)
                {
                    version = VersionCode.Latest;
                }
                // The master key exists only at index 0, and only V51 and V52 produce a master
                // engine. Any other resolved version returns null.
                if (index != 0 || (version != VersionCode.V51 && version != VersionCode.V52))
                {
                    return null;
                }
                return CreateEngine('M', version, GetMasterKey(), null, null);
            }

            if (!CustomCryptoEnabled)
            {
                return null;
            }
            // The identification is built only to get its CryptoEngineIdentifier, which is
            // compared with each key's UserContextID.
            var identification = new DCryptoEngineIdentification(category, target, targetSpec, organizationId, index, masterCryptoVersionCode);
            // Lists the whole repository on every call. With three matching keys, index 0 gives
            // the newest and index 2 the oldest. Index 3 yields null from FirstOrDefault, and a
            // negative index behaves like 0.
            var key = KeyRepository.List().PersistentKeyList
                .Where(k => k.CryptoSpecification.ID == 'C' && identification.CryptoEngineIdentifier.Equals(k.UserContextID))
                .OrderByDescending(k => k.CreationDate)
                .Skip(index)
                .FirstOrDefault();
            if (key == null)
            {
                return null;
            }
            // The specification is rebuilt from the key's own fields: the Description becomes the
            // Id, and the physical file name becomes the CryptoDataId.
            var specification = new DCryptoSpecificationV2
            {
                Id = key.Description,
                TimeCreated = key.CreationDate,
                TimeUpdated = key.CreationDate,
                Status = "Active",
                Category = category,
                Target = target,
                TargetSpec = targetSpec,
                OrganizationId = organizationId,
                CryptoType = "Symmetric",
                CryptoAlgorithm = "AES",
                CryptoDataId = key.PhysicalFileName
            };
            // Custom engines are always V52, whatever master version was requested.
            return CreateEngine('C', VersionCode.V52, key, specification, identification);
        }

        private static CryptoEngine CreateEngine(char _ID, VersionCode _Version, DPersistentKey _Key, DCryptoSpecificationV2 _Specification, DCryptoEngineIdentification _Identification)
        {
            // Material is cached per key file, so only the first engine for a key pays for
            // unprotecting and derivation.
            var material = GetKeyMaterial(_Key);
            // Configures 256-bit AES in CBC mode with PKCS7 padding. The Key needs KEY_SIZE/8 = 32
            // bytes, which the derived material supplies when the key's stored size is also 256.
            var algorithm = new AesCryptoServiceProvider { KeySize = KEY_SIZE, Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 };
            algorithm.Key = material.Item1;
            algorithm.IV = material.Item2;
            return new CryptoEngine
            {
                ID = _ID,
                Version = _Version,
                IVMethodology = "RandomPerEncryption",
                IntegrityCheckingEnabled = true,
                IntegrityCheckingEnforced = true,
                IntegrityCheckingRequired = true,
                SymmetricCryptographyAlgorithm = algorithm,
                CryptoSpecification = _Specification,
                CryptoEngineIdentification = _Identification
            };
        }

        /// <summary>
        /// Reads the master key from the repository, creating and storing it on first use.
        /// </summary>
        private static DPersistentKey GetMasterKey()
        {
            // Read is given only the OrgNone organization and the "Master" user context.
            var master = new DPersistentKey { OrganizationID = ConfigBase.OrgNone, UserContextID = MASTER };
            var read = KeyRepository.Read(master);
            // Any status other than SUCCESS, not only a missing key, leads to creating a new
            // master key.
            if (read.StatusCode == ConstantsCrypto.EStatusCode.SUCCESS)
            {
                return read.PersistentKey;
            }
            master.Description = "Master key";
            master.CreationDate = DateTime.UtcNow;
            master.EncryptionLevel = ConstantsCrypto.EEncryptionLevel.MachineKey;
            master.CryptoSpecification.ID = 'M';
            // The count and size go through ProtectedDataDecorator, while the password and salt go
            // through ProtectedData directly. GetKeyMaterial reverses each with the same entropy
            // and scope.
            master.CryptoSpecification.IterationCount = ProtectedDataDecorator.Protect(ITERATIONS, Constants.ENTROPY, SCOPE);
            master.CryptoSpecification.KeySize = ProtectedDataDecorator.Protect(KEY_SIZE, Constants.ENTROPY, SCOPE);
            master.CryptoSpecification.Password = ProtectedData.Protect(NewSecret(), Constants.ENTROPY, SCOPE);
            master.CryptoSpecification.Salt = ProtectedData.Protect(NewSecret(), Constants.ENTROPY, SCOPE);
            // This can fail if another process stored the key between the Read and this call. In
            // that case the code below reads again.
            var created = KeyRepository.Create(master);
            if (created.StatusCode == ConstantsCrypto.EStatusCode.SUCCESS)
            {
                Logger.Info("Created master key " + master.PhysicalFileName);
                return master;
            }
            // Another process stored the key first: use that one.
            read = KeyRepository.Read(new DPersistentKey { OrganizationID = ConfigBase.OrgNone, UserContextID = MASTER });
            // The re-read must succeed, and the failed read's text is put into the assertion
            // message.
            DalneNorAssertException.Assert(read.StatusCode == ConstantsCrypto.EStatusCode.SUCCESS, "Master key unavailable: " + read);
            return read.PersistentKey;
        }

        private static Tuple<byte[], byte[]> GetKeyMaterial(DPersistentKey _Key)
        {
            // The lock is held through derivation, so two threads asking for the same new key
            // derive it only once. Requests for other keys wait meanwhile.
            lock (THREAD_LOCK)
            {
                Tuple<byte[], byte[]> result;
                if (!KeyMaterial.TryGetValue(_Key.PhysicalFileName, out result))
                {
                    var specification = _Key.CryptoSpecification;
                    // Every key of the store is sealed with the machine key (see GetMasterKey).
                    var iterations = ProtectedDataDecorator.Unprotect(specification.IterationCount, Constants.ENTROPY, SCOPE);
                    var keySize = ProtectedDataDecorator.Unprotect(specification.KeySize, Constants.ENTROPY, SCOPE);
                    var password = ProtectedData.Unprotect(specification.Password, Constants.ENTROPY, SCOPE);
                    var salt = ProtectedData.Unprotect(specification.Salt, Constants.ENTROPY, SCOPE);
                    // Runs PBKDF2 with the stored iteration count. This Rfc2898DeriveBytes
                    // constructor uses HMAC-SHA1.
                    using (var derive = new Rfc2898DeriveBytes(password, salt, iterations))
                    {
                        // Successive GetBytes calls continue one output stream, so the IV is the
                        // 16 bytes that follow the key. With a stored size of 256, the key takes
                        // bytes 0–31 and the IV bytes 32–47.
                        result = Tuple.Create(derive.GetBytes(keySize / 8), derive.GetBytes(16));
                    }
                    // The unprotected password is wiped once the material exists, while the
                    // derived bytes stay cached for the life of the process.
                    Array.Clear(password, 0, password.Length);
                    // Material is keyed by PhysicalFileName, so two key objects with the same file
                    // name share it.
                    KeyMaterial.Add(_Key.PhysicalFileName, result);
                }
                return result;
            }
        }

        private static byte[] NewSecret()
        {
            var result = new byte[SECRET_SIZE];
            // Uses the cryptographic generator rather than System.Random, because these bytes
            // become the password and salt.
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(result);
            }
            return result;
        }
    }
}
