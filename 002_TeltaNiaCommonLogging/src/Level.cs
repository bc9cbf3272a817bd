/*
 * Wraps log4net Core.Level values in a class with a fixed set of static instances. Two of them, QA
 * and FLOW, are custom levels added to the default repository's level map when the type is first
 * used. Each instance holds one Core.Level in SuperLevel, and the constructors are private, so
 * only the static fields and TryParse create instances. Failed lookups fall back to
 * Core.Level.Debug.
 */
namespace TeltaNia.Common.Logging
{
    using System;
    using System.Diagnostics;

    using log4net;
    using log4net.Core;

    using TeltaNia.Common.Util;

    using Core = log4net.Core;

    public class Level
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Core.Level SuperLevelField;

        /// <summary>
        /// These fields are initialised in this order when the type is first touched, and the
        /// custom levels call LogManager.GetRepository() at that moment.
        /// </summary>
        public static readonly Level Off = new Level(Core.Level.Off);
        public static readonly Level Emergency = new Level(Core.Level.Emergency);
        public static readonly Level Fatal = new Level(Core.Level.Fatal);

        public static readonly Level Alert = new Level(Core.Level.Alert);
        public static readonly Level Critical = new Level(Core.Level.Critical);
        public static readonly Level Severe = new Level(Core.Level.Severe);

        public static readonly Level Error = new Level(Core.Level.Error);
        public static readonly Level Warn = new Level(Core.Level.Warn);


        public static readonly Level Notice = new Level(Core.Level.Notice);
        public static readonly Level Info = new Level(Core.Level.Info);

        // Custom log4net logging levels
        public static readonly Level Qa = new Level("QA", (32000 + 500));

        public static readonly Level Debug = new Level(Core.Level.Debug);
        public static readonly Level Fine = new Level(Core.Level.Fine);
        /// <summary>
        /// 25000 sits between log4net's Trace (20000) and Debug (30000), so a Debug threshold hides
        /// FLOW lines and a Trace threshold shows them. QA, at 32500, falls between Debug and Info
        /// (40000).
        /// </summary>
        public static readonly Level Flow = new Level("FLOW", (20000 + 5000));

        public static readonly Level Trace = new Level(Core.Level.Trace);
        public static readonly Level Finer = new Level(Core.Level.Finer);
        public static readonly Level Verbose = new Level(Core.Level.Verbose);
        public static readonly Level Finest = new Level(Core.Level.Finest);
        public static readonly Level All = new Level(Core.Level.All);

        /// <summary>
        /// Succeeds only when the name is already in the repository's level map; the new instance
        /// then resolves to that mapped level, with Debug as the fallback. On failure the out value
        /// is null.
        /// </summary>
        public static bool TryParse(string _Name, out Level _Level)
        {
            bool rInit = false;
            _Level = null;
            if (StringUtil.IsValid(_Name))
            {
                var lLevel = LogManager.GetRepository().LevelMap[_Name];
                if (lLevel != null)
                {
                    _Level = new Level(_Name, Core.Level.Debug);
                    rInit = true;
                }
            }
            return rInit;
        }

        /// <summary>
        /// Maps 0..5 to level names; any other number, negatives included, gives "DEBUG", the same
        /// as 1.
        /// </summary>
        public static string GetLogLevel(int iLevel)
        {
            switch (iLevel)
            {
                case 0:
                    return "ALL";
                case 1:
                    return "DEBUG";
                case 2:
                    return "INFO";
                case 3:
                    return "WARN";
                case 4:
                    return "ERROR";
                case 5:
                    return "FATAL";
                default:
                    return "DEBUG";
            }
        }


        public Core.Level SuperLevel
        {
            [DebuggerStepThrough]
            get
            {
                return SuperLevelField;
            }
            [DebuggerStepThrough]
            private set
            {
                SuperLevelField = value;
            }
        }

        private Level(Core.Level _Level)
        {
            SuperLevel = _Level;
        }

        private Level(string _CustomLevel, Core.Level _DefaultLevel)
        {
            try
            {
                // The LevelMap indexer yields null for an unknown name, which is handled the same
                // way as an exception.
                this.SuperLevel = LogManager.GetRepository().LevelMap[_CustomLevel];
                if (this.SuperLevel == null)
                {
                    this.SuperLevel = _DefaultLevel;
                }
            }
            catch (Exception)
            {
                this.SuperLevel = _DefaultLevel;
            }
        }

        /// <summary>
        /// Adds a level with this name and value only if the map lacks one, then reads the map
        /// back, so an entry already present wins. If configuration defines FLOW with another
        /// value, that value is used. Any failure gives Debug.
        /// </summary>
        private Level(string _CustomLevel, int _Level)
        {
            try
            {
                var lLevelMap = LogManager.GetRepository().LevelMap;
                Core.Level lLevel = lLevelMap[_CustomLevel];
                if (lLevel == null)
                {
                    lLevel = new Core.Level(_Level, _CustomLevel);
                    lLevelMap.Add(lLevel);
                }
                this.SuperLevel = LogManager.GetRepository().LevelMap[_CustomLevel];
            }
            catch (Exception)
            {
                this.SuperLevel = Core.Level.Debug;
            }
        }       
    }
}
